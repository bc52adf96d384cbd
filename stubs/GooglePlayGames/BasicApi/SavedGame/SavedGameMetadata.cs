// Stand-in for the Google Play Games saved-game metadata: what the file-backed client knows of one save.
using System;
using Newtonsoft.Json;

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class SavedGameMetadata : ISavedGameMetadata
    {
        [JsonIgnore]
        public bool IsOpen { get; set; }

        [JsonIgnore]
        public string Filename { get; set; }

        public string Description { get; set; }

        public string CoverImageURL { get; set; }

        public TimeSpan TotalTimePlayed { get; set; }

        public DateTime LastModifiedTimestamp { get; set; }
    }
}
