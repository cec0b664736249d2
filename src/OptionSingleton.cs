/*
 * A lazily created, shared hub for game-flow signals: Replay and NextLevel raise their events to
 * subscribers, while the Pause property keeps a flag and reports each change to listeners.
 */
using UnityEngine;
using DG.Tweening;

public class OptionSingleton {
    private static OptionSingleton instance;
    private bool pause;
    public delegate void EventChange();
    public delegate void EventBoolChange(bool value);
    public event EventChange ReplayEventChange;
    public event EventBoolChange PauseGame;
    public event EventChange NextLevelChange;
    

    private OptionSingleton() {
    }

    public static OptionSingleton Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new OptionSingleton();
            }

            return instance;
        }
    }

    public bool Pause
    {
        set
        {
            // Listeners hear only real changes: setting Pause to true twice fires PauseGame once,
            // yet the flag is still stored when no one listens.
            if (PauseGame != null && pause != value)
            {
                PauseGame(value);
            }
            pause = value;
        }

        get
        {
            return pause;
        }
    }

    public void Replay()
    {
        if(ReplayEventChange != null)
        {
            ReplayEventChange();
        }
    }

    public void NextLevel()
    {
        if (NextLevelChange != null)
        {
            NextLevelChange();
        }
    }
}
