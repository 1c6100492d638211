/*
 * Scene component that drives the round lifecycle. It resets the spawner and camera when the
 * shared scene state raises onStartGame, moves play to the next level, and handles death with up
 * to three revive offers. It also shows the result window one second after a level is passed.
 * Awake publishes the component as the static Instance, and OnEnable and OnDisable add and remove
 * InitData so that InitData runs only while the component is enabled.
 */
using System.Collections;
using UnityEngine;

public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;
    public VirusSpawner _VirusSpawner;
    int reviveNumber = 0;

    int _coinBuff = 1;
    public int CoinBuff
    {
        get
        {
            return _coinBuff;
        }
        set
        {
            _coinBuff = value;
        }
    }

    public void AddCoin()
    {
        // Coins per pickup scale with the buff: with a buff of 2 and GoldValueAddNum(1) returning
        // 5, 10 gold is added.
        int addNum = _coinBuff * PlayerDataMgr.Instance.GoldValueAddNum(1);
        SceneControl.Instance.AddGold (addNum);
    }

    private void Awake()
    {
        Instance = this;
    }
    void Start () {
		
	}

    void InitData()
    {
        _VirusSpawner.InitData();
        CameraBehavior.Instance.StartGame();
        // Resetting here gives each new game its own three revive offers.
        reviveNumber = 0;
    }

    public void EnterNextLevel()
    {
        Player.Instance.SetPlayerState(Player.PlayerState.fire);
        Player.Instance.ClearScreen();
        SceneControl.Instance.EnterNextLevel();
        _VirusSpawner.InitData();
    }

    void GenerateLeveData(int stageId)
    {
        
    }
	void Update () {

    }

    public void RestartGame()
    {
       
    }

    public void ReVive()
    {
        SceneControl.Instance.isPlaying = true;
        Player.Instance.ReVive();
    }

    public void GameOver()
    {
        
        SceneControl.Instance.isPlaying = false;
        // The first three deaths, at counts 0, 1 and 2, open the revive dialog, and the fourth
        // goes to the result window.
        if (reviveNumber < 3)
        {
            UIMgr.Instance.ShowDlg(UIDlgId.ReviveDlg);
			reviveNumber ++;
        }
        else
        {
            UIMgr.Instance.ChangeWindow(UIWindowID.Result);
            Player.Instance.PlayExplosionEffect();
            Player.Instance.ClearScreen();
            Player.Instance.InitData();
        }

        // Runs on both paths, after the window has been chosen.
        Player.Instance.Die();
        SoundSys.Instance.PlaySoundByType(SoundType.die, 1f, 1f);
    }

    public void PassLevel()
    {
        Player.Instance.SetPlayerState(Player.PlayerState.passLevel);
        SceneControl.Instance.AddCurLevel();
        SceneControl.Instance.isPlaying = false;

        StartCoroutine(ChangeResultWindow());
    }

    IEnumerator ChangeResultWindow()
    {
        // Waits one second before switching windows.
        yield return new WaitForSeconds(1f);
        UIMgr.Instance.ChangeWindow(UIWindowID.Result);
    }

    private void OnEnable()
    {
         SceneControl.Instance.onStartGame += InitData ;
    }

    private void OnDisable()
    {
        SceneControl.Instance.onStartGame -= InitData;

    }
}
