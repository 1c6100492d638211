/*
 * Plain shared object holding the state of the current run: the playing flag, score and best
 * score, gold earned this run, the current level, and counts of viruses in the scene. The best
 * score and the current level persist through PlayerPrefs, the score as a string and the level as
 * an int. StartPlayerGame resets the run totals unless isContinue is set, then raises onStartGame
 * for subscribers.
 */
using System;
using UnityEngine;

public class SceneControl
{
    private readonly string Key_historyMaxScore = "Key_historyMaxScore";
    private readonly string Key_curLevel = "Key_curLevel";
    private static SceneControl _instance;
    public Action onStartGame;

    public bool isPlaying;
    private int _curLevel = 0;
    private int _playScore = 0;
    public bool isContinue = false;
    public int totalPassLevel;
    public bool _isRevived = false;
    private int _playGold;
    private int _sceneOrgVirus;
    private int _sceneVirus;

    public static SceneControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneControl();
            }
            return _instance;
        }
    }

    public int historyMaxScore { get; set; }

    public int PlayScore
    {
        get
        {
            return _playScore;
        }
    }

    public int PlayCoin
    {
        get
        {
            return _playGold;
        }
    }

    public void AddGold(int num)
    {
        _playGold += num;
        // Gold is added both to this run's total and to the player's overall gold.
        GoldMgr.Instance.AddGold(num);
    }

    public void LoadingData(int index, bool isOpenTest = false)
    {
        // A missing key yields "0"; a stored string that is not numeric makes int.Parse throw.
        historyMaxScore = int.Parse( PlayerPrefs.GetString(Key_historyMaxScore , "0"));
        if (isOpenTest)
        {
            // In test mode the given index replaces the saved level.
            _curLevel = index;
        }
        else
        {
            // Defaults to level 1 when no level has been saved.
            _curLevel = PlayerPrefs.GetInt(Key_curLevel, 1);
        }
    }

    public void AddScore(int score)
    {
        this._playScore += score;
        if (this._playScore > this.historyMaxScore)
        {
            this.historyMaxScore = this._playScore;
            PlayerPrefs.SetString(Key_historyMaxScore, historyMaxScore.ToString());
        }
    }

    public int CurLevel
    {
        get
        {
            if (_curLevel == 0)
            {
                // With no saved key this returns 0, so every later read queries PlayerPrefs again.
                _curLevel = PlayerPrefs.GetInt(Key_curLevel);
            }

            return _curLevel;
        }
    }

    public float BarPercent()
    {
        return 1;
    }

    public bool DestoryViruAndCheckIsDone()
    {
        // Reports true once the remaining count reaches zero or below: with 1 left it drops to 0
        // and returns true.
        _sceneVirus--;
        if (_sceneVirus <= 0)
        {
            return true;
        }
        return false;

    }

    public void AddCurLevel()
    {
        this._curLevel++;
        // Saved at once, so the next LoadingData resumes at the new level.
        PlayerPrefs.SetInt(Key_curLevel, _curLevel);
    }

    public int SceneOrgVirus
    {
        get
        {
            return _sceneOrgVirus;
        }
    }

    public void ReSetSceneOrgVirus(int num)
    {
        _sceneOrgVirus = num;
    }

    public void ChangeSceneOrgVirus(int changeNum)
    {
        _sceneOrgVirus += changeNum;
    }

    public int SceneVirus
    {
        get
        {
            return _sceneVirus;
        }
    }

    public void ReSetSceneVirus(int num)
    {
        _sceneVirus = num;
    }

    public void ChangeSceneVirus(int changeNum)
    {
        _sceneVirus += changeNum;
    }


    public void StartPlayerGame()
    {
        isPlaying = true;
        _isRevived = false;
        // A continued run keeps its score and gold.
        if (!isContinue)
        {
            _playScore = 0;
            _playGold = 0;
        }
        // Subscribers run after the flags above are reset.
        if (onStartGame != null)
        {
            onStartGame();
        }
    }

    public void ReStartGame()
    {
        isPlaying = false;
        _playScore = 0;
        isContinue = false;
    }

    public void EnterNextLevel()
    {
        isPlaying = true;
        // Both virus counters start from zero for the new level.
        _sceneVirus = 0;
        _sceneOrgVirus = 0;
    }
}
