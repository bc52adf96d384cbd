/*
 * Holds saved-game metadata as a plain value object that satisfies the Play Games
 * ISavedGameMetadata interface. The constructor copies six values into private fields, and each
 * read-only property returns its field unchanged, so nothing can alter an instance after
 * construction.
 */
using System;
using UnityEngine;
using GooglePlayGames.BasicApi.SavedGame;

public class CloudSaveMeta : ISavedGameMetadata {
    bool isOpen;
    string filename;
    string description;
    string coverImageURL;
    TimeSpan totalTimePlayed;
    DateTime lastModifiedTimestamp;

    /// <summary>
    /// No argument is checked or converted, so null strings and default timestamps are stored and
    /// later returned exactly as passed.
    /// </summary>
    public CloudSaveMeta(bool isOpen, string filename, string description, string coverImageURL, TimeSpan totalTimePlayed, DateTime lastModifiedTimestamp) {
        this.isOpen = isOpen;
        this.filename = filename;
        this.description = description;
        this.coverImageURL = coverImageURL;
        this.totalTimePlayed = totalTimePlayed;
        this.lastModifiedTimestamp = lastModifiedTimestamp;
    }

    public bool IsOpen {
        get {
            return this.isOpen;
        }
    }

    public string Filename {
        get {
            return this.filename;
        }
    }

    public string Description {
        get {
            return this.description;
        }
    }

    public string CoverImageURL {
        get {
            return this.coverImageURL;
        }
    }

    public TimeSpan TotalTimePlayed {
        get {
            return this.totalTimePlayed;
        }
    }

    public DateTime LastModifiedTimestamp {
        get {
            return this.lastModifiedTimestamp;
        }
    }
}
