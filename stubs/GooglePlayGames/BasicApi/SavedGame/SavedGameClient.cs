// Stand-in for the Google Play Games saved-game service: each save is <name>.bin (its bytes) and <name>.json (its metadata) under <data folder>/savedgames.
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class SavedGameClient : ISavedGameClient
    {
        private static string Folder
        {
            get { return Path.Combine(Application.persistentDataPath, "savedgames"); }
        }

        private static string DataPath(string filename)
        {
            return Path.Combine(Folder, filename + ".bin");
        }

        private static string MetadataPath(string filename)
        {
            return Path.Combine(Folder, filename + ".json");
        }

        private static SavedGameMetadata ReadMetadata(string filename, bool open)
        {
            SavedGameMetadata metadata = JsonConvert.DeserializeObject<SavedGameMetadata>(File.ReadAllText(MetadataPath(filename)));
            metadata.Filename = filename;
            metadata.IsOpen = open;
            return metadata;
        }

        private static void WriteMetadata(SavedGameMetadata metadata)
        {
            File.WriteAllText(MetadataPath(metadata.Filename), JsonConvert.SerializeObject(metadata, Formatting.Indented));
        }

        /// <summary>The player picks the most recently written save when there is one, else closes the picker; the answer
        /// comes on the next frame, after the picker was shown.</summary>
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            // Unlike Google Play Games, no picker is shown: the newest save is chosen with no
            // player input, and the title, count and create or delete flags are unused.
            SavedGameMetadata latest = null;
            if (Directory.Exists(Folder))
            {
                foreach (string file in Directory.GetFiles(Folder, "*.json"))
                {
                    SavedGameMetadata metadata = ReadMetadata(Path.GetFileNameWithoutExtension(file), false);
                    if (latest == null || metadata.LastModifiedTimestamp > latest.LastModifiedTimestamp)
                    {
                        latest = metadata;
                    }
                }
            }
            Debug.Log("[PlayGames] " + uiTitle + ": " + (latest != null ? latest.Filename + " selected" : "no saved game, closed"));
            LaterAnswer.Post(() => callback(latest != null ? SelectUIStatus.SavedGameSelected : SelectUIStatus.UserClosedUI, latest));
        }

        /// <summary>Opens the save, creating an empty one when there is none by that name.</summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // The data source and conflict strategy arguments are ignored in this stub.
            if (!File.Exists(MetadataPath(filename)))
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllBytes(DataPath(filename), new byte[0]);
                WriteMetadata(new SavedGameMetadata { Filename = filename, Description = "", LastModifiedTimestamp = DateTime.Now });
            }
            callback(SavedGameRequestStatus.Success, ReadMetadata(filename, true));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            // Metadata that is not open is read anyway, whereas the real client answers with an
            // error status.
            completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(DataPath(metadata.Filename)));
        }

        /// <summary>Writes the bytes and the updated metadata, then answers on the next frame with the save's new, closed metadata.</summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // The save is likewise committed whether or not the given metadata is open, unlike the
            // real client.
            SavedGameMetadata saved = ReadMetadata(metadata.Filename, false);
            File.WriteAllBytes(DataPath(saved.Filename), updatedBinaryData);
            if (updateForMetadata.UpdatedDescription != null)
            {
                saved.Description = updateForMetadata.UpdatedDescription;
            }
            if (updateForMetadata.UpdatedPlayedTime.HasValue)
            {
                saved.TotalTimePlayed = updateForMetadata.UpdatedPlayedTime.Value;
            }
            if (updateForMetadata.UpdatedPngCoverImage != null)
            {
                string coverPath = Path.Combine(Folder, saved.Filename + ".png");
                File.WriteAllBytes(coverPath, updateForMetadata.UpdatedPngCoverImage);
                saved.CoverImageURL = coverPath;
            }
            saved.LastModifiedTimestamp = DateTime.Now;
            WriteMetadata(saved);
            LaterAnswer.Post(() => callback(SavedGameRequestStatus.Success, saved));
        }
    }
}
