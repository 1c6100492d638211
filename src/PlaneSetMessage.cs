/*
 * Fire-power upgrade panel with rows for shot speed (group bullets) and fire power, each described
 * by a FireSetBarMessage. Refresh fills each row by its fireSetType with level, progress toward
 * the next level, cost, affordability sprite and current value, toggles the full-level marker, and
 * refreshes the main window's hints. Each button spends the row's cost through ExpendMgr, levels
 * up on success and then redraws.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FireSetBarMessage
{
    [Header("升级类型")]
    public FireSetType fireSetType;
    [Header("等级")] public Text _levelText;
    [Header("进度条")] public Image _barImage;
    [Header("百分比")] public Text _percentText;
    [Header("升级金币数量")] public Text _jewelNumText;
    [Header("按钮")] public Image _anniuGo;
    [Header("射速/火力值")] public Text _numText;
}

public class PlaneSetMessage : MonoBehaviour
{
    [Header("亮图标")]
    public Sprite _lightingSprite;
    [Header("暗图标")]
    public Sprite _hintSprite;

    [Header("火力信息")]
    public FireSetBarMessage[] fireSet;

    [Header("满级")]
    public GameObject _fullLevelGo;

    private void OnEnable()
    {
        Refresh();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }


    private void Refresh()
    {
        // Rows are matched by type rather than by index, so the array can be in any order.
        for (int i = 0; i < fireSet.Length; i++)
        {
            if (fireSet[i].fireSetType == FireSetType.ShootVelocity)
            {
                int curGroupBulletLevel = PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevel;
                fireSet[i]._levelText.text = "(LV" + curGroupBulletLevel + ")";

                // Progress is the current level progress divided by the maximum for this level;
                // the percentage is truncated. For example, 0.456 shows as 45%.
                float progress = (float) PlayerDataMgr.Instance.CurGroupBulletLevel.groupBulletLevelProgress /
                                 PlayerDataMgr.Instance.GetCurMaxGroupBulletLevelProgress();
                fireSet[i]._barImage.fillAmount = progress;
                fireSet[i]._percentText.text = (int) (progress * 100) + "%";

                int needCoinNum = PlayerDataMgr.Instance.LevelUpGroupBulletGold();
                fireSet[i]._jewelNumText.text = Common.NumberConversion(needCoinNum);

                int curGold = GoldMgr.Instance.GetCoin;
                fireSet[i]._anniuGo.sprite = (curGold >= needCoinNum) ? _lightingSprite : _hintSprite;
                // When the bullet upgrade is at full level, its cost text is hidden.
                fireSet[i]._jewelNumText.gameObject.SetActive(!PlayerDataMgr.Instance.FullLevel());
                fireSet[i]._numText.text = Common.NumberConversion(PlayerDataMgr.Instance.CurGroupBulletNum());
            }

            if (fireSet[i].fireSetType == FireSetType.ShootFire)
            {
                int fireLevel = PlayerDataMgr.Instance.CurFirePowerLevel.firePowerLevel;
                fireSet[i]._levelText.text = "(LV" + fireLevel + ")";

                float progress = (float) PlayerDataMgr.Instance.CurFirePowerLevel.firePowerLevelProgress /
                                 PlayerDataMgr.Instance.GetCurMaxFirePowerLevelProgress();
                fireSet[i]._barImage.fillAmount = progress;
                fireSet[i]._percentText.text = (int) (progress * 100) + "%";

                int needCoinNum = PlayerDataMgr.Instance.LevelUpFirePowerGold();
                fireSet[i]._jewelNumText.text = Common.NumberConversion(needCoinNum);

                int curGold = GoldMgr.Instance.GetCoin;
                fireSet[i]._anniuGo.sprite = (curGold >= needCoinNum) ? _lightingSprite : _hintSprite;
                fireSet[i]._numText.text = Common.NumberConversion(PlayerDataMgr.Instance.CurFirePowerNum());
            }
        }

        // The full-level marker uses the same FullLevel check as the shot-speed row.
        _fullLevelGo.SetActive(PlayerDataMgr.Instance.FullLevel());
        MainWindow.Instance.Refresh();
    }


    /// <summary>
    ///     增加射速
    /// </summary>
    public void Btn_OnAddShootVelocityClick()
    {
        // At full level the shot-speed button does nothing.
        if (PlayerDataMgr.Instance.FullLevel())
        {
            return;
        }

        int needCoinNum = PlayerDataMgr.Instance.LevelUpGroupBulletGold();
        ExpendMgr.Instance.Buy(
            needCoinNum,
            isSuccess =>
            {
                if (isSuccess)
                {
                    SoundSys.Instance.PlaySoundByType(SoundType.levelUp, 1f, 1f);
                    PlayerDataMgr.Instance.LevelUpGroupBulletLevel();
                }
            }
        );
        // Refresh is called after Buy returns.
        Refresh();
    }


    /// <summary>
    ///     增加火力
    /// </summary>
    public void Btn_OnAddShootFireClick()
    {
        // Same purchase flow for fire power, leveling through LevelUpFirePowerLevel on success.
        int needCoinNum = PlayerDataMgr.Instance.LevelUpFirePowerGold();
        ExpendMgr.Instance.Buy(
            needCoinNum,
            isSuccess =>
            {
                if (isSuccess)
                {
                    SoundSys.Instance.PlaySoundByType(SoundType.levelUp, 1f, 1f);
                    PlayerDataMgr.Instance.LevelUpFirePowerLevel();
                }
            }
        );
        Refresh();
    }
}
