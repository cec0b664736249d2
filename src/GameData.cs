using System;
using UnityEngine;

/// <summary>
/// The game's shared state: the settings and the shop's stock, kept in PlayerPrefs; the current
/// round's lives and enemy count; and the hub through which power-ups reach the enemies, the
/// players and the base wall, and through which the round ends.
/// </summary>
public class GameData
{
    private static GameData instate;
    private int numbersEnemy;

    public static GameData Instate
    {
        get
        {
            if (instate == null)
            {
                instate = new GameData();
            }
            return instate;
        }
    }

    public event Action<string> NameChangedEvent;
    public event Action<int> OnCoinChangedEvent;
    public event Action<int> OnStrongChangedEvent;
    public event Action<int> OnStunChangedEvent;
    public event Action<int> OnArmorChangedEvent;
    public event Action<int> OnBombChangedEvent;
    public event Action<int> NumbersEnemyChangeNotification;
    public event Action StunEnemyNotification;
    public event Action BombEnemyChangeNotification;
    public event Action StunPlayerNotification;
    public event Action BombPlayerNotification;
    public event Action StrongBaseByEnemyNotification;
    /// <summary>
    /// Raised with true on victory and false on game over; the players stop.
    /// </summary>
    public event Action<bool> RoundEndNotification;

    #region Settings

    public bool EnableSound
    {
        get { return PlayerPrefs.GetInt("EnableSound", 1) == 1; }
        set { PlayerPrefs.SetInt("EnableSound", value ? 1 : 0); }
    }

    public bool EnableMusic
    {
        get { return PlayerPrefs.GetInt("EnableMusic", 1) == 1; }
        set { PlayerPrefs.SetInt("EnableMusic", value ? 1 : 0); }
    }

    public float Volume
    {
        get { return PlayerPrefs.GetFloat("Volume", 1f); }
    }

    /// <summary>
    /// 0 is the keypad, 1 the joystick.
    /// </summary>
    public int Joystick
    {
        get { return PlayerPrefs.GetInt("Joystick"); }
        set { PlayerPrefs.SetInt("Joystick", value); }
    }

    /// <summary>
    /// 1 is on; kept under "Vibrations", the key SetVibration reads.
    /// </summary>
    public int Vibration
    {
        get { return PlayerPrefs.GetInt("Vibrations"); }
        set { PlayerPrefs.SetInt("Vibrations", value); }
    }

    public float Translucent
    {
        get { return PlayerPrefs.GetFloat("Translucent", 1f); }
        set { PlayerPrefs.SetFloat("Translucent", value); }
    }

    public string NamePlayer
    {
        get { return PlayerPrefs.GetString("NamePlayer"); }
        set
        {
            PlayerPrefs.SetString("NamePlayer", value);
            if (NameChangedEvent != null)
            {
                NameChangedEvent(value);
            }
        }
    }

    #endregion

    #region Shop

    public int Coin
    {
        get { return PlayerPrefs.GetInt("Coin"); }
        set { SetStock("Coin", value, OnCoinChangedEvent); }
    }

    public int Strong
    {
        get { return PlayerPrefs.GetInt("Strong"); }
        set { SetStock("Strong", value, OnStrongChangedEvent); }
    }

    public int Stun
    {
        get { return PlayerPrefs.GetInt("Stun"); }
        set { SetStock("Stun", value, OnStunChangedEvent); }
    }

    public int Armor
    {
        get { return PlayerPrefs.GetInt("Armor"); }
        set { SetStock("Armor", value, OnArmorChangedEvent); }
    }

    public int Bomb
    {
        get { return PlayerPrefs.GetInt("Bomb"); }
        set { SetStock("Bomb", value, OnBombChangedEvent); }
    }

    private void SetStock(string key, int value, Action<int> changed)
    {
        PlayerPrefs.SetInt(key, value);
        if (changed != null)
        {
            changed(value);
        }
    }

    #endregion

    #region Round

    public int Life { get; set; }

    public int NumbersEnemy
    {
        get { return numbersEnemy; }
        set
        {
            numbersEnemy = value;
            if (NumbersEnemyChangeNotification != null)
            {
                NumbersEnemyChangeNotification(value);
            }
        }
    }

    public void GameOver()
    {
        MyGA.ReportGameOver(LoadScene.nameLevel + 1, Infor.isPlayedSingle);
        EndRound(false);
    }

    public void Victory()
    {
        MyGA.UnlockLevel(LoadScene.nameLevel + 1, Infor.isPlayedSingle);
        EndRound(true);
    }

    private void EndRound(bool victory)
    {
        if (RoundEndNotification != null)
        {
            RoundEndNotification(victory);
        }
    }

    #endregion

    #region Power-ups

    public void StunEnemy()
    {
        Raise(StunEnemyNotification);
    }

    public void BombEnemy()
    {
        Raise(BombEnemyChangeNotification);
    }

    public void StunPlayer()
    {
        Raise(StunPlayerNotification);
    }

    public void BombPlayer()
    {
        Raise(BombPlayerNotification);
    }

    public void StrongBaseByEnemy()
    {
        Raise(StrongBaseByEnemyNotification);
    }

    private void Raise(Action notification)
    {
        if (notification != null)
        {
            notification();
        }
    }

    #endregion
}
