/*
 * Panel with two upgrade rows: type 1, gold value, and type 2, daily earning. Refresh fills each
 * row's level, current yield and upgrade cost from PlayerDataMgr, lights the upgrade button when
 * the current coins cover the cost, and refreshes the main window so its upgrade hint stays in
 * step. Each upgrade button asks ExpendMgr to spend the cost and, from Buy's callback, raises the
 * matching level on success and refreshes either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldSetMessage : MonoBehaviour
{
    [Header("金币价值")] [Header("等级")] 
    public Text _goldValueLevel;
    [Header("收益")] 
    public Text _goldValueCoin;
    [Header("升级所需金币")] 
    public Text _goldValueExpend;
    [Header("升级按钮")]
    public Image _goldValueImage;

    [Header("日常收益")] [Header("等级")] 
    public Text _goldEarningLevel;
    [Header("收益")]
    public Text _goldEarningCoin;
    [Header("升级所需金币")] 
    public Text _goldEarningExpend;
    [Header("升级按钮")] 
    public Image _goldEarningImage;

    /// <summary>
    /// Sprite used when the player can afford the upgrade; _hintSprite is used when they can't.
    /// </summary>
    [Header("亮图标")]
    public Sprite _lightingSprite;
    [Header("暗图标")]
    public Sprite _hintSprite;

    private void OnEnable()
    {
        Refresh();
    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void Refresh()
    {
        // Coins are read once and compared with both upgrade costs below.
        int curGold = GoldMgr.Instance.GetCoin;
        int valueGoldValueOne = PlayerDataMgr.Instance.LevelUpGoldValueGold(1);
        int valueGoldValueTwo = PlayerDataMgr.Instance.LevelUpGoldValueGold(2);

        _goldValueLevel.text = "(LV" + PlayerDataMgr.Instance.CurGoldValueLevel.goldValueLevel + ")"; //当前等级
        _goldValueCoin.text = Common.NumberConversion(PlayerDataMgr.Instance.GoldValueAddNum(1)); //当前收益
        _goldValueExpend.text = Common.NumberConversion(PlayerDataMgr.Instance.LevelUpGoldValueGold(1));
        // The button is lit when the coins are at least the cost; for example, 500 coins against a
        // cost of 500 lights it.
        _goldValueImage.sprite = (curGold >= valueGoldValueOne) ? _lightingSprite : _hintSprite;

        _goldEarningLevel.text = "(LV" + PlayerDataMgr.Instance.CurGoldValueLevel.goldEarningLevel + ")"; //当前等级
        _goldEarningCoin.text = Common.NumberConversion(PlayerDataMgr.Instance.GoldValueAddNum(2)); //当前收益
        _goldEarningExpend.text = Common.NumberConversion(PlayerDataMgr.Instance.LevelUpGoldValueGold(2));
        _goldEarningImage.sprite = (curGold >= valueGoldValueTwo) ? _lightingSprite : _hintSprite;

        // Updates the main window's up-arrow hints, which depend on the same costs and coin count.
        MainWindow.Instance.Refresh();
    }

    public void Btn_OnLevelUpGoldValueClick()
    {
        int needCoinNum = PlayerDataMgr.Instance.LevelUpGoldValueGold(1);
        // Level-up and sound happen only when the purchase succeeds. Refresh runs inside the
        // callback, so the redraw follows any level change.
        ExpendMgr.Instance.Buy(
            needCoinNum,
            isSuccess =>
            {
                if (isSuccess)
                {
                    PlayerDataMgr.Instance.LevelUpGoldValueLV(1);
                    SoundSys.Instance.PlaySoundByType(SoundType.levelUp, 1f, 1f);
                }

                Refresh();
            }
        );
    }

    public void Btn_OnLevelUpGoldEarningClick()
    {
        // Same flow as the gold-value upgrade, with type 2 for the daily-earning level.
        int needCoinNum = PlayerDataMgr.Instance.LevelUpGoldValueGold(2);
        ExpendMgr.Instance.Buy(
            needCoinNum,
            isSuccess =>
            {
                if (isSuccess)
                {
                    PlayerDataMgr.Instance.LevelUpGoldValueLV(2);
                    SoundSys.Instance.PlaySoundByType(SoundType.levelUp, 1f, 1f);
                }

                Refresh();
            }
        );
    }
}
