/*
 * Spawns and tracks the viruses for one stage. Awake sets the static Instance and takes configs
 * from Launch. InitData resolves the stage, loads its speed, buff and wave settings, picks the
 * break counts that drop buffs, and fires the first wave. Each breaking Virus calls GenerateBuff
 * and then Spawner_broken, which adds two next-tier children (or a coin for Yellow), removes the
 * parent from the live count and fires the next wave once the live count reaches the stage's
 * nextGroupCondition. The Virus then calls DestoryViruAndCheckIsDone to learn whether the stage is
 * finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One wave: the virus type ids spawned together by FireUp.
/// </summary>
[Serializable]
public class VirusGroupStruct
{
	public List<int> viruslistid;
}


public class VirusSpawner : MonoBehaviour
{
	public static VirusSpawner Instance;


	private VirusTypeConfig _virusTypeConfig;
	private VirusTypeListConfig _virusTypeListConfig;

	private VirusGroupType _virusGroupType;

	private StageVirusConfig _stageVirusConfig;


	private ConfigStage _configStage;


	/// <summary>
	/// 病毒类型
	/// </summary>
	public GameObject[] virusPrefabs;


	[Header ("buff预设")]
	public GameObject[] buffs;


	[Header ("病毒根节点")]
	public Transform virusRootPos;

	[Header ("病毒生成位置")]
	public Transform virusSpawnerPos;
	[Header ("病毒材质")]
	public VirusMaterial[] _virusMaterials;


	/// <summary>
	/// Index of the current wave in virusGroups. It equals virusGroups.Count once every wave has
	/// fired.
	/// </summary>
	private int _curGroups;

	/// <summary>
	/// 分组
	/// </summary>
	public List<VirusGroupStruct> virusGroups;

	/// <summary>
	/// Live viruses on screen. showCurNum counts down from sceneVirusTotalNum once per break and
	/// drives BarPercent.
	/// </summary>
	private int curSceneVirusNum;
	private int sceneVirusTotalNum;
	private int showCurNum;


	/// <summary>
	/// Horizontal offset for wave spawns, advanced by 2 per spawn and wrapped.
	/// </summary>
	float x = -4.5f;

	private float z;

	private int actualLevel;


	private VirusSpeedStruct _virusSpeedStruct;


	private float buffProbability;
	private List<int> virusList = new List<int> ();
	private List<int> buffList = new List<int> ();
	/// <summary>
	/// Values of the broken-so-far count at which GenerateBuff drops a buff.
	/// </summary>
	private List<int> buffCreateNumList = new List<int> ();
	/// <summary>
	/// 病毒落速
	/// </summary>
	float left = 0.1f;
	float right = 0.3f;


	/// <summary>
	/// Shared multiplier that every Virus applies in InitData; the slow-down handlers change it.
	/// </summary>
	public float velocityPercent = 1f;

	void Awake ()
	{
		Instance = this;
		_virusTypeConfig = Launch.Instance._virusTypeConfig;
		_virusTypeListConfig = Launch.Instance._virusTypeListConfig;
		_virusGroupType = Launch.Instance._virusGroupType;
		_stageVirusConfig = Launch.Instance._stageVirusConfig;

		_configStage = Launch.Instance._configStage;
	}

	// Use this for initialization
	void Start ()
	{



	}

	// Update is called once per frame
	void Update ()
	{

		if (!SceneControl.Instance.isPlaying) {
			return;
		}
	}


	public float BarPercent ()
	{
		// Fraction of the stage's viruses still to break, falling from 1 toward 0.
		return (float)showCurNum / sceneVirusTotalNum;
	}

	void EnterNextGroups ()
	{
		// Increments at most up to virusGroups.Count and never past it.
		if (_curGroups >= virusGroups.Count) {
			return;
		}
		_curGroups++;
	}

    /// <summary>
    /// 通过stage 生成virus 数据
    /// </summary>
    /// <param name="stageId"></param>
	public void GenerateVirusGroupData (int stageId)
	{
		virusGroups = _configStage.GetConfigStageInfo(stageId).list;
	}

	void UpdateFireNextVirus ()
	{
		// Runs on every break. For example, with nextGroupCondition 2, the next wave fires as soon
		// as 2 or fewer viruses remain live. After the last wave, _curGroups equals Count and
		// FireUp is skipped.
		if (curSceneVirusNum <= _stageVirusConfig.GetStageInfo (actualLevel).nextGroupCondition) {
			EnterNextGroups ();
			if (_curGroups >= virusGroups.Count) {
				return;
			}
			FireUp ();
		}
	}


	public bool DestoryViruAndCheckIsDone ()
	{
		// The stage is done only when no viruses are live and every wave has fired.
		if (curSceneVirusNum <= 0 && _curGroups >= virusGroups.Count) {
			return true;
		}
		return false;
	}

	int GetRealLevel (int level)
	{
		// Past the last configured stage, a random stage from maxLevel-20 to maxLevel is used; the
		// +1 is needed because the integer Random.Range excludes its upper bound.
		int maxLevel = _stageVirusConfig.GetStageNum ();
		if (level > maxLevel) {
			return UnityEngine.Random.Range (maxLevel - 20, maxLevel + 1);
		} else {
			return level;
		}
	}

	public void InitData ()
	{		
		// Resolved once per call, so all lookups below use the same stage even when it is random.
		actualLevel = GetRealLevel(SceneControl.Instance.CurLevel);
		_virusSpeedStruct = _stageVirusConfig.GetStageInfo (actualLevel).virusSpeed;

		//生成buff
		buffProbability = _stageVirusConfig.GetStageInfo (actualLevel).buffProbability;

		buffList = _stageVirusConfig.GetStageInfo (actualLevel).buffGroupNum;


		sceneVirusTotalNum = _configStage.GetConfigStageInfo(actualLevel).virusTotalNum;

		virusList = _configStage.GetConfigStageInfo (actualLevel).virusWaveNumList;

		GenerateVirusGroupData (actualLevel);
		// Counters reset before BuffGeneratePoint and FireUp, because FireUp reads wave
		// _curGroups, which must be 0 here.
		showCurNum = sceneVirusTotalNum;
		_curGroups = 0;
		curSceneVirusNum = 0;
		BuffGeneratePoint ();
		FireUp ();
	}

	void FireUp ()
	{
		// Spawns every id in the current wave and reports the count to SceneControl both as
		// original viruses and as total viruses.
		List<int> tempIds = virusGroups [_curGroups].viruslistid;
		SceneControl.Instance.ChangeSceneOrgVirus (tempIds.Count);
		SceneControl.Instance.ChangeSceneVirus (tempIds.Count);

		for (int i = 0; i < tempIds.Count; i++) {
			// Maps the type id to its config's obName, then to the prefab.
			Spawner (virusSpawnerPos.position, _virusTypeListConfig.GetVirusMode (_virusTypeConfig.GetVirusTypeInfo (tempIds [i]).obName));
		}
	}

	public float virusSpeed {
		get {
			return _virusSpeedStruct.speed;
		}
	}

	/// <summary>
	/// buff出现概率
	/// </summary>
	/// <value>The buff probability.</value>
	public float BuffProbability {
		get {
			return buffProbability;
		}
	}

	void Spawner (Vector3 pos, GameObject virus)
	{
		curSceneVirusNum++;
		// Starting from -4.5, spawns land at -2.5, -0.5, 1.5, 3.5 and 5.5; the next step passes
		// 6.5 and wraps to -6.5.
		x += 2;
		if (x > 6.5f) {
			x = -6.5f;
		}
		GameObject orgVirus = Instantiate (virus, pos + (new Vector3 (x, 0, 0)), UnityEngine.Random.rotation);
		orgVirus.transform.SetParent (virusRootPos);
		// Instantiate uses a random rotation, but it is reset to zero right after.
		orgVirus.transform.localEulerAngles = Vector3.zero;
		Rigidbody _rigidbody = orgVirus.GetComponent<Rigidbody> ();
		// Speed is picked in speed ± Interval. The direction is mostly downward with a horizontal
		// drift of up to 10% of x, e.g. ±0.55 at x=5.5.
		float speed = UnityEngine.Random.Range (_virusSpeedStruct.speed - _virusSpeedStruct.Interval, _virusSpeedStruct.speed + _virusSpeedStruct.Interval);
		Vector3 dir = new Vector3 (x * UnityEngine.Random.Range (-0.1f, 0.1f), -1, 0);
		dir.z = 0;
		_rigidbody.velocity = speed * dir;

		orgVirus.GetComponent<Virus> ().InitData (speed, true, this);
	}

	/// <param name="type">破碎前病毒的类型</param>
	/// <param name="pos">破碎前病毒</param>
	public void Spawner_broken (VirusType type, Vector3 pos)
	{
		// Each non-Yellow tier spawns two of the next prefab index (Red uses 1 up to Green using
		// 5), launched up-left and up-right. Yellow gives a coin and a jewel instead of children.
		switch (type) {
			case VirusType.Red:

				for (int i = 0; i < 2; i++) {
					curSceneVirusNum++;
					GameObject newVirus = Instantiate (virusPrefabs [1], pos, UnityEngine.Random.rotation);
					newVirus.transform.localEulerAngles = Vector3.zero;
					Rigidbody _rigidbody = newVirus.GetComponent<Rigidbody> ();
					// With gravity y = -9.81, the speed is 0.98 to 2.94; the direction (±1,1,0) is
					// not normalized.
					float speed = UnityEngine.Random.Range (left, right) * -Physics.gravity.y;
					int dirValue = ((i % 2 == 0) ? -1 : 1);
					Vector3 dir = new Vector3 (dirValue, 1f, 0);
					dir.z = 0;
					_rigidbody.velocity = speed * dir;

					newVirus.GetComponent<Virus> ().InitData (speed, false, this);
					newVirus.transform.SetParent (virusRootPos);
					newVirus.transform.localEulerAngles = Vector3.zero;
				}
				SceneControl.Instance.ChangeSceneVirus (2);
				break;
			case VirusType.Purple:
				for (int i = 0; i < 2; i++) {
					curSceneVirusNum++;
					GameObject newVirus = Instantiate (virusPrefabs [2], pos, UnityEngine.Random.rotation);
					newVirus.transform.localEulerAngles = Vector3.zero;
					Rigidbody _rigidbody = newVirus.GetComponent<Rigidbody> ();
					float speed = UnityEngine.Random.Range (left, right) * -Physics.gravity.y;
					int dirValue = ((i % 2 == 0) ? -1 : 1);
					Vector3 dir = new Vector3 (dirValue, 1f, 0);
					dir.z = 0;
					_rigidbody.velocity = speed * dir;

					newVirus.GetComponent<Virus> ().InitData (speed, false, this);
					newVirus.transform.SetParent (virusRootPos);
					newVirus.transform.localEulerAngles = Vector3.zero;
				}
				SceneControl.Instance.ChangeSceneVirus (2);
				break;
			case VirusType.Blue:
				for (int i = 0; i < 2; i++) {
					curSceneVirusNum++;
					GameObject newVirus = Instantiate (virusPrefabs [3], pos, UnityEngine.Random.rotation);
					newVirus.transform.localEulerAngles = Vector3.zero;
					Rigidbody _rigidbody = newVirus.GetComponent<Rigidbody> ();
					float speed = UnityEngine.Random.Range (left, right) * -Physics.gravity.y;
					int dirValue = ((i % 2 == 0) ? -1 : 1);
					Vector3 dir = new Vector3 (dirValue, 1f, 0);
					dir.z = 0;
					_rigidbody.velocity = speed * dir;

					newVirus.GetComponent<Virus> ().InitData (speed, false, this);
					newVirus.transform.SetParent (virusRootPos);
					newVirus.transform.localEulerAngles = Vector3.zero;
				}
				SceneControl.Instance.ChangeSceneVirus (2);
				break;
			case VirusType.BlueGreen:
				for (int i = 0; i < 2; i++) {
					curSceneVirusNum++;
					GameObject newVirus = Instantiate (virusPrefabs [4], pos, UnityEngine.Random.rotation);
					newVirus.transform.localEulerAngles = Vector3.zero;
					Rigidbody _rigidbody = newVirus.GetComponent<Rigidbody> ();
					float speed = UnityEngine.Random.Range (left, right) * -Physics.gravity.y;
					int dirValue = ((i % 2 == 0) ? -1 : 1);
					Vector3 dir = new Vector3 (dirValue, 1f, 0);
					dir.z = 0;
					_rigidbody.velocity = speed * dir;

					newVirus.GetComponent<Virus> ().InitData (speed, false, this);
					newVirus.transform.SetParent (virusRootPos);
					newVirus.transform.localEulerAngles = Vector3.zero;
				}
				SceneControl.Instance.ChangeSceneVirus (2);
				break;
			case VirusType.Green:
				for (int i = 0; i < 2; i++) {
					curSceneVirusNum++;
					GameObject newVirus = Instantiate (virusPrefabs [5], pos, UnityEngine.Random.rotation);
					newVirus.transform.localEulerAngles = Vector3.zero;
					Rigidbody _rigidbody = newVirus.GetComponent<Rigidbody> ();
					float speed = UnityEngine.Random.Range (left, right) * -Physics.gravity.y;
					int dirValue = ((i % 2 == 0) ? -1 : 1);
					Vector3 dir = new Vector3 (dirValue, 1f, 0);
					dir.z = 0;
					_rigidbody.velocity = speed * dir;

					newVirus.GetComponent<Virus> ().InitData (speed, false, this);
					newVirus.transform.SetParent (virusRootPos);
					newVirus.transform.localEulerAngles = Vector3.zero;
				}
				SceneControl.Instance.ChangeSceneVirus (2);
				break;
			case VirusType.Yellow:
				GameMgr.Instance.AddCoin ();
				PlayWindow.Instance.SpawnJewel (pos);
				break;
			default:
				break;
		}
		// Removes the broken parent after its children are counted. Red or any other split
		// therefore changes the live count by +2-1 = +1, and Yellow by -1.
		curSceneVirusNum--;
		showCurNum--;
		UpdateFireNextVirus ();
	}

	/// <summary>
	/// 生成buff
	/// </summary>
	/// <param name="pos">生成病毒位置</param>
	public void GenerateBuff (Vector3 pos)
	{


		if (!ConditionOfCreateBuff ()) {
			return;
		}
		GameObject buff = Instantiate (buffs [UnityEngine.Random.Range (0, buffs.Length)], pos, UnityEngine.Random.rotation);
		Rigidbody _rigidbody = buff.GetComponent<Rigidbody> ();
		float speed = UnityEngine.Random.Range (left, right) * -Physics.gravity.y;
		// An even chance of launching the buff left or right.
		int dirValue = ((UnityEngine.Random.Range (0, 100) >= 50) ? -1 : 1);
		Vector3 dir = new Vector3 (dirValue, 1f, 0);
		dir.z = 0;
		_rigidbody.velocity = speed * dir;
		buff.transform.eulerAngles = Vector3.zero;
	}


	/// <summary>
	/// 生成buff条件
	/// </summary>
	bool ConditionOfCreateBuff ()
	{
		bool isCreatebuff = false;
		// GenerateBuff runs before Spawner_broken decrements showCurNum, so this counts the breaks
		// before the current one.
		int showEatVirusNum = sceneVirusTotalNum - showCurNum;
		for (int i = 0; i < buffCreateNumList.Count; i++) {
			if (buffCreateNumList [i] == showEatVirusNum) {
				isCreatebuff = true;
				break;
			}
		}
		return isCreatebuff;
	}


	void BuffGeneratePoint ()
	{

		if (buffCreateNumList != null) {
			buffCreateNumList.Clear ();
		}

		// Example: virusList [3,4] gives points [1,4,8]. buffList[0] distinct values are drawn
		// from [1,4) and buffList[1] from [4,8), so buffList needs at least virusList.Count
		// entries.
		List<int> tempPointArr = new List<int> ();
		int tempValue = 1;
		tempPointArr.Add (tempValue);
		for (int i = 0; i < virusList.Count; i++) {
			tempValue += virusList [i];
			tempPointArr.Add (tempValue);
		}

		for (int k = 0; k < tempPointArr.Count - 1; k++) {
			List<int> tempArr1 = RandomNumber (tempPointArr [k], tempPointArr [k + 1], buffList [k]);
			foreach (var temp in tempArr1) {
				buffCreateNumList.Add (temp);
			}
		}
	}



	/// <summary>
	/// 产生n个不相同随机数
	/// </summary>
	List<int> RandomNumber (int min, int max, int num)
	{
		// The HashSet removes duplicates, so the loop keeps drawing until num distinct values
		// exist. num must not exceed max-min, since the integer Random.Range excludes max.
		var hashSet = new HashSet<int> ();
		while (hashSet.Count < num) {
			hashSet.Add (UnityEngine.Random.Range (min, max));
		}

		List<int> list = new List<int> ();

		foreach (var value in hashSet) {
			list.Add (value);
		}
		return list;
	}
}
