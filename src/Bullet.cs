/*
 * A fired bullet whose look follows the player's active buffs and whose x position eases toward
 * targetPos. On enable it reads the current buff list, adds the fire-power and more-coin materials
 * to its trail, and switches on one of four particle objects for that buff combination. Update
 * then moves only x toward targetPos each frame, while y and z stay as they were.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子弹类
/// </summary>
public class Bullet : MonoBehaviour
{
    [Header("增加火力")]
    public Material _addFirePowerMT;
    [Header("更多金币")]
    public Material _moreCoinMT;

    public GameObject ps_cyan;
    public GameObject ps_red;
    public GameObject ps_yellow;
    public GameObject ps_orange;

    //是否增加火力
    bool isFirePower = false;
    //是否更多的金币
    bool isMoreCoin = false;

    TrailRenderer _trailRen;
    //currentMaterials
    List<Material> _curMat = new List<Material>();

    [Header("移动速度")]
    public float MoveSpeed = 1f;

    float moveTimer;
    /// <summary>
    /// Seconds over which the easing fraction in Update grows from 0 to 1.
    /// </summary>
    float movePeriod = 0.4f;

    public Vector3 targetPos;

    void OnEnable()
    {
        // Fetched here because AddMaterial, called further down in this method, needs the
        // renderer.
        _trailRen = transform.GetComponent<TrailRenderer>();

        List<BuffType> curBuffs = Player.Instance.CurBuffMessage();

        for (int i = 0; i < _trailRen.materials.Length; i++)
        {
            _curMat.Add(_trailRen.materials[i]);
        }

        if (curBuffs != null)
        {
            for (int i = 0; i < curBuffs.Count; i++)
            {
                if (curBuffs[i] == BuffType.addFirePower)
                {
                    AddMaterial(_addFirePowerMT);
                    isFirePower = true;
                }
                if (curBuffs[i] == BuffType.moreCoin)
                {
                    AddMaterial(_moreCoinMT);
                    isMoreCoin = true;
                }
            }
        }


        // The four flags exclude each other and cover every case, so exactly one effect is on: no
        // buff gives cyan, fire power alone gives red, more coin alone gives yellow, and both give
        // orange.
        ColorSet(isFirePower == false && isMoreCoin == false, isFirePower == true && isMoreCoin == false, isFirePower == false && isMoreCoin == true, isFirePower == true && isMoreCoin == true);
    }

    void Start()
    {

    }

    void Update()
    {
        Vector3 newPos = transform.position;
        moveTimer += RealTime.deltaTime;
        // Each frame the bullet closes a fraction moveTimer/0.4 of the remaining gap, clamped to
        // 1. From x 0 toward target 2, moveTimer 0.1 gives x 0.5. Once moveTimer reaches 0.4, the
        // bullet snaps onto targetPos.x.
        newPos.x = transform.position.x + (targetPos.x - transform.position.x) * Mathf.Clamp01(moveTimer / movePeriod);
        transform.position = newPos;
    }

    public void ColorSet(bool isCyan, bool isRed, bool isYellow, bool isOrange)
    {
        ps_cyan.SetActive(isCyan);
        ps_red.SetActive(isRed);
        ps_yellow.SetActive(isYellow);
        ps_orange.SetActive(isOrange);
    }
    /// <summary>
    /// 添加mat
    /// </summary>
    /// <param name="mat">Mat.</param>
    private void AddMaterial(Material mat)
    {
        // A material that is already present returns early, so repeated buff entries do not stack
        // the same material twice.
        for (int i = 0; i < _curMat.Count; i++)
        {
            if (_curMat[i] == mat)
            {
                return;
            }
        }

        _curMat.Add(mat);
        // A new array is built and assigned whole, because only setting the renderer's materials
        // array changes the trail.
        Material[] updateMats = new Material[_curMat.Count];
        for (int i = 0; i < updateMats.Length; i++)
        {
            updateMats[i] = _curMat[i];
        }

        _trailRen.materials = updateMats;

        return;
    }

    public void StartTweenMove(Vector3 targetPos)
    {
    }

    IEnumerator BulletTweenMove(Vector3 targetPos)
    {
        Vector3 newPos = transform.position;
        Vector3 startPos = transform.position;
        Vector3 endPos = targetPos;
        // The duration is the distance divided by MoveSpeed: a distance of 3 at speed 1 takes 3 s.
        // A zero distance gives a duration of 0, and the loop never runs.
        float movePeriod = (endPos - startPos).magnitude / MoveSpeed;
        float moveTimer = 0f;

        while (moveTimer < movePeriod)
        {
            moveTimer += Time.deltaTime;
            // Clamping makes the last step land exactly on endPos.x.
            moveTimer = Mathf.Min(moveTimer, movePeriod);

            newPos.x = Mathf.Lerp(startPos.x, endPos.x, moveTimer / movePeriod);
            transform.position = newPos;
            yield return null;
        }

    }

}
