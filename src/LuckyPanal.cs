/*
 * Lucky wheel panel that spins after a rewarded ad and pays a coin multiplier. StartAction
 * requests the ad; a successful callback locks the panel and runs WaitHideThis, which spins
 * RollerAction for a random number of steps, reads the multiplier from the highlighted cell's
 * label, passes it to the result window and then hides the panel. The isTurnAround flag blocks
 * closing and re-spinning until the panel is enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckyPanal : MonoBehaviour
{
    [Header("倍数")] public Text multipleText;
    public GameObject jewelGo;
    public GameObject questionGo;

    public GameObject freeButtonGo;

    public ResultWindow result;
    public List<Cell> cells;

    /// <summary>
    /// Set when a spin starts and cleared only in OnEnable.
    /// </summary>
    private bool isTurnAround = false;
    /// <summary>
    /// Index of the highlighted cell. It isn't reset in OnEnable, so each spin continues from where
    /// the previous one stopped.
    /// </summary>
    private int number;

    private void OnEnable()
    {
        questionGo.SetActive(true);
        jewelGo.SetActive(false);
        freeButtonGo.SetActive(true);
        isTurnAround = false;
        AdControl.Instance.eventDic.RegistEvent(EventCode.ResultLuckyTurnTable, AndroidCallBack);
    }

    private void OnDisable()
    {
        AdControl.Instance.eventDic.RemoveEvent(EventCode.ResultLuckyTurnTable, AndroidCallBack);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Btn_OnHideSelfClick()
    {
        // Closing is ignored while a spin is in progress or after it.
        if (isTurnAround)
        {
            return;
        }

        this.gameObject.SetActive(false);
    }


    public void StartAction()
    {
        // No second ad or spin while the wheel turns.
        if (isTurnAround)
        {
            return;
        }

        AdControl.Instance.ShowAd(AdLocation.ResultLuckyTurnTable, null);
    }


    void AndroidCallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }

        isTurnAround = true;
        StartCoroutine(WaitHideThis());
    }


    /// <summary>
    /// Moves the highlight one cell per step and slows near the end: 0.05 s per step, then 0.15 s
    /// for the last 10, 0.2 s for the last 5 and 0.3 s for the last 2. For example, 30 steps are 20
    /// fast steps, then 5, 3 and 2 slower ones.
    /// </summary>
    IEnumerator RollerAction(int turns)
    {
        float time = 0.05f;
        for (int i = 0; i < turns; i++)
        {
            if ((turns - i) <= 10)
            {
                time = 0.15f;
            }

            if ((turns - i) <= 5)
            {
                time = 0.2f;
            }

            if ((turns - i) <= 2)
            {
                time = 0.3f;
            }

            yield return new WaitForSeconds(time);
            number++;
            // Wraps to the first cell after the last.
            if (number >= cells.Count)
            {
                number = 0;
            }

            for (int j = 0; j < cells.Count; j++)
            {
                // Only the cell at number is highlighted, and its multiplier label is copied to
                // multipleText.
                bool isShow = (j == number) ? true : false;
                cells[j].blink.SetActive(isShow);

                if (cells[j].blink.activeSelf)
                {
                    multipleText.text = cells[j].multipleText.text;
                }
            }
        }

        Debug.LogError("number == " + number);
    }


    IEnumerator WaitHideThis()
    {
        // Random.Range with integers excludes the upper bound, so the spin takes 30 to 50 steps.
        yield return StartCoroutine(RollerAction(Random.Range(30, 51)));
        questionGo.SetActive(false);
        jewelGo.SetActive(true);
        freeButtonGo.SetActive(false);
        // Drops the first character of the copied label and parses the rest as the multiplier, so
        // the label must be one leading symbol followed by digits.
        int coinMul = int.Parse(multipleText.text.Remove(0, 1));
        yield return new WaitForSeconds(0.5f);
        result.LuckyAwardTurnAround(coinMul);
        // Leaves the result visible for 1.5 seconds before hiding the panel.
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }
}
