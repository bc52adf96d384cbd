// Stand-in for GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate and its Builder: the metadata a commit changes.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        internal string UpdatedDescription;
        internal TimeSpan? UpdatedPlayedTime;
        internal byte[] UpdatedPngCoverImage;

        public struct Builder
        {
            private string description;
            private TimeSpan? playedTime;
            private byte[] pngCoverImage;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                playedTime = newPlayedTime;
                return this;
            }

            public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
            {
                pngCoverImage = newPngCoverImage;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate
                {
                    UpdatedDescription = description,
                    UpdatedPlayedTime = playedTime,
                    UpdatedPngCoverImage = pngCoverImage
                };
            }
        }
    }
}
