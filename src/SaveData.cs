/*
 * Persistent player state held in the static Instance: ad flags and counters, audio and vibration
 * settings, coins, score, level and player unlocks. SaveObjectCreator builds a copy of Instance
 * for saving.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


[System.Serializable]
public class SaveData
{
    public static SaveData Instance;

    public bool RemoveAds = false;
    public float MusicVolume = 1.0f;
    public float SFXVolume = 1.0f;
    public bool Vibrate = true;
    public int Coins = 0;
    public int HighScore = 0;
    public int CurrentPlayer = 1;
    public int Level = 1;
    public int RavenAdsCounter = 1;
    public int RavenAdsConditionalCounter = 1;

    public List<bool> isPlayerUnlocked = new List<bool>();

    public string hashOfSaveData;

    #region Construction

    /// <summary>
    /// Fields keep their initializer defaults, so both ad counters start at 1.
    /// </summary>
    public SaveData() { }

    public SaveData(bool ads, bool vibrate, int levels,int coins, int _highscore, int currentplayer, List<bool> players, int adsCounter, int adsConditionalCounter)
    {
        this.CurrentPlayer = currentplayer;
        this.Vibrate = vibrate;
        this.HighScore = _highscore;
        this.RemoveAds = ads;
        this.Level = levels;
        this.Coins = coins;
        this.isPlayerUnlocked = players;
        this.RavenAdsCounter = adsCounter;
        this.RavenAdsConditionalCounter = adsConditionalCounter;
    }   

    #endregion

    #region Constructor
    /// <summary>
    /// Reads from the static Instance, not from this object. Volumes are copied through the
    /// initializer, hashOfSaveData is left null, and the copy shares the same isPlayerUnlocked
    /// list.
    /// </summary>
    public SaveData SaveObjectCreator()
    {
        SaveData User = new SaveData(Instance.RemoveAds, Instance.Vibrate, Instance.Level, Instance.Coins, Instance.HighScore,Instance.CurrentPlayer, Instance.isPlayerUnlocked, Instance.RavenAdsCounter, Instance.RavenAdsConditionalCounter) { MusicVolume = Instance.MusicVolume, SFXVolume = Instance.SFXVolume };
        return User;
    }
    #endregion
}
