/*
 * Drives one falling virus. VirusSpawner calls InitData right after instantiating it, which rolls
 * a hit count (totalTime) in a band set by the virus colour and the square of the current level,
 * enlarges the model and applies the spawner's velocity percent. Each bullet hit subtracts
 * reduceNumber from the count, plays a scale pulse, briefly halves the velocity and re-picks the
 * material from the count's band. When the count reaches zero the virus asks the spawner for a
 * buff and child viruses, updates the scene counts and may pass the level. While enabled it
 * subscribes to Player events that slow, speed up, put to sleep or clear viruses, and OnDisable
 * removes those handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class Virus : MonoBehaviour
{
	[Header ("标记当前病毒级别")]
	public VirusType _virusType;

	private VirusState _virusState;

	[Header ("TextMesh")]
	public TextMesh textMesh;

	[Header ("病毒模型")]
	public GameObject viruMode;

	[Header ("病毒圈圈")]
	public GameObject sphereMode;

	[Header ("击中特效")]
	public GameObject hitEffect;

	[Header ("击中位置")]
	public Transform hitTf;

	[Header ("炸开特效")]
	public GameObject[] brokenEffect;


	private bool isTrigger;
	private float _curTime;
	private float _endTime = 0.2f;

	private VirusSpawner _VirusSpawner;


	/// <summary>
	/// 是否是原始病毒
	/// </summary>
	[HideInInspector]
	public bool isOrgVirus = false;

	private float power;
	private Rigidbody _rigidbody;
	private Vector3 _effectPos;

	private Vector3 _scaleVec;

	private Coroutine _curCorotine;
	private Vector3 _velocityVec;

	/// <summary>
	/// Remaining hits shown on the TextMesh. InitData replaces this default with a random roll.
	/// </summary>
	private int totalTime = 18;
	/// <summary>
	/// Amount subtracted per bullet hit. It is set from the player's current fire power in InitData
	/// and later replaced by AddFirePowerEvent.
	/// </summary>
	private int reduceNumber = 1;


	/// <summary>
	/// Scale factor for the hit-count bands used both in InitData and in GetVirusType.
	/// </summary>
	private int baseNum = 10;



	/// <summary>
	/// Keeps the break sequence from running twice if further hits arrive before Destroy takes
	/// effect.
	/// </summary>
	private bool isBroken;


	/// <summary>
	/// A hit slowdown lasts 0.1 s; bHitBeforVel holds the velocity to restore when it ends.
	/// </summary>
	private bool isBingHit;
	private float bingHitTimer;
	private Vector3 bHitBeforVel;

	private Vector3 beforeVel;
	private Vector3 BeforeV;
	private Vector3 BeforeSleep;
	void Awake ()
	{
	}

	void Start ()
	{
		// InitData runs synchronously after Instantiate, which happens before Start, so this shows
		// the rolled count rather than 18.
		textMesh.text = Common.NumberConversion (totalTime);
	}

	void OnEnable ()
	{
		// Cached here because OnEnable runs during Instantiate, before the spawner calls InitData,
		// which reads _rigidbody.velocity.
		_rigidbody = GetComponent<Rigidbody> ();
		// Every subscription here has a matching removal in OnDisable, so destroyed viruses stop
		// receiving Player events.
		Player.Instance.ClearScreenEvent += DestorySelf;

		Player.Instance.AddFirePowerEvent += ResetReduceNumber;

		Player.Instance.VirusSlowDownSpeedEvent += SlowDownSpeed;
		Player.Instance.EndVirusSlowDownSpeedEvent += EndSlowDownBuff;

		Player.Instance.VirusIncreaseSpeedEvent += IncreaseSpeed;
		Player.Instance.EndVirusIncreaseSpeedEvent += EndIncreaseSpeed;

		Player.Instance.VirusSleepEvent += SleepSpeed;
		Player.Instance.EndSleepEvent += EndSleep;



		_virusState = VirusState.normal;
	}

	void OnDisable ()
	{
		Player.Instance.ClearScreenEvent -= DestorySelf;

		Player.Instance.AddFirePowerEvent -= ResetReduceNumber;

		Player.Instance.VirusSlowDownSpeedEvent -= SlowDownSpeed;
		Player.Instance.EndVirusSlowDownSpeedEvent -= EndSlowDownBuff;

		Player.Instance.VirusIncreaseSpeedEvent -= IncreaseSpeed;
		Player.Instance.EndVirusIncreaseSpeedEvent -= EndIncreaseSpeed;

		Player.Instance.VirusSleepEvent -= SleepSpeed;
		Player.Instance.EndSleepEvent -= EndSleep;
	}

	void Update ()
	{
		// A new random axis is chosen each frame, which makes the model tumble instead of spinning
		// steadily.
		viruMode.transform.Rotate (new Vector3 (UnityEngine.Random.Range (20, 60), UnityEngine.Random.Range (20, 60),
			UnityEngine.Random.Range (20, 60)), 50 * Time.deltaTime);
		UpdateBingHitTimer ();

		CheckOverFlow ();

		_curTime += UnityEngine.Time.deltaTime;
		if (_curTime > _endTime) {
		}
	}


	void CheckOverFlow ()
	{
		Vector3 posVec = transform.localPosition;
		// Keeps the virus inside x in [-11,11] and y in [-16,16] with z exactly 0. Anything
		// outside that box, or drifted off z=0, is moved to (-3,12,0).
		if (posVec.x < -11 || posVec.x>11 || posVec.y<-16 || posVec.y >16 || posVec.z!=0) {
			transform.localPosition = new Vector3 (-3, 12, 0);
		}
	}


	public void InitData (float speed, bool isOrg, VirusSpawner spawner)
	{
		_VirusSpawner = spawner;

		power = speed;
		isOrgVirus = isOrg;


		int minNum = 20;
		int maxNum = 20;
		int randScaleNum = 9;
		// Example at level 2: realLevel is 4 and baseNum*realLevel is 40, and integer division
		// gives 40/6 = 6. Red gets 31..40, Purple 25..30, Blue 19..24, BlueGreen 13..20, Green
		// 7..13 and Yellow 1..6.
		int realLevel = SceneControl.Instance.CurLevel * SceneControl.Instance.CurLevel;
		switch (_virusType) {
			case VirusType.Red:
				minNum = baseNum * realLevel / 6 * 5 + 1;
				maxNum = baseNum * realLevel;
				break;
			case VirusType.Purple:
				minNum = baseNum * realLevel / 6 * 4 + 1;
				maxNum = baseNum * realLevel / 6 * 5;
				break;
			case VirusType.Blue:
				minNum = baseNum * realLevel / 6 * 3 + 1;
				maxNum = baseNum * realLevel / 6 * 4;
				break;
			case VirusType.BlueGreen:
				minNum = baseNum * realLevel / 6 * 2 + 1;
				maxNum = baseNum * realLevel / 2;
				break;
			case VirusType.Green:
				minNum = baseNum * realLevel / 6 * 1 + 1;
				maxNum = baseNum * realLevel / 3;
				break;
			case VirusType.Yellow:
				minNum = 1;
				maxNum = baseNum * realLevel / 6;
				break;
			default:
				break;
		}

		// Random.Range(3,9) returns an integer from 3 to 8, giving a factor of 1.05 to 2.8 with a
		// floor of 1.5. Rolls of 3 and 4 both give 1.5. The factor multiplies the prefab's
		// existing scale.
		transform.localScale = Mathf.Max (((UnityEngine.Random.Range (3, randScaleNum)) * 0.35f), 1.5f) * transform.localScale;

		// Rest scale that the hit pulse animates around and returns to.
		_scaleVec = transform.localScale;
		reduceNumber = PlayerDataMgr.Instance.CurFirePowerNum ();
		// The integer Random.Range excludes maxNum, so Red at level 2 rolls 31..39.
		totalTime = UnityEngine.Random.Range (minNum, maxNum);
		// The material follows the rolled count's band through GetVirusType, not _virusType
		// directly.
		VirusMatercialControl ();

		// The spawner-set velocity is kept unscaled so the slow-down handlers can rescale from it
		// rather than from an already-reduced value.
		_velocityVec = _rigidbody.velocity;
		_rigidbody.velocity = _velocityVec * _VirusSpawner.velocityPercent;
	}


	void UpdateVirusState ()
	{
		// The count is decremented before the material update and the break check, so both see the
		// value after this hit.
		AnimationPlay ();
		UpdateMeshText ();
		StartBingHitBehavior ();
		VirusMatercialControl ();
		BrokenBehavior ();
	}

	void UpdateMeshText ()
	{
		// Can go below zero when reduceNumber exceeds the remaining count; BrokenBehavior checks
		// for <= 0.
		totalTime -= reduceNumber;
		textMesh.text = Common.NumberConversion (totalTime);
	}

	void HieEffect ()
	{
		Instantiate (hitEffect, _effectPos, Quaternion.identity);
	}


	void BrokenBehavior ()
	{
		if (totalTime <= 0) {
			if (isBroken) {
				return;
			}
			isBroken = true;

			//震动
			AndroidUtil.Instance.OnVibrate (30);
			SoundSys.Instance.PlaySoundByType (SoundType.broken, 1, 1);
			//屏幕震动
			CameraBehavior.Instance.VibrateCamera (2.6f, 0.2f);


			//buff生成
			VirusSpawner.Instance.GenerateBuff (transform.position);
			//病毒生成
			VirusSpawner.Instance.Spawner_broken (_virusType, transform.position);

			// The burst effect is placed 3 units toward the camera side (negative z) of the virus.
			Instantiate (brokenEffect [UnityEngine.Random.Range (0, brokenEffect.Length)], transform.position + Vector3.back * 3, Quaternion.identity);
			SoundSys.Instance.PlaySoundByType (SoundType.eatCoin, 1, 1);
			if (isOrgVirus) {
				SceneControl.Instance.ChangeSceneOrgVirus (-1);
			}
			SceneControl.Instance.ChangeSceneVirus (-1);
			// Spawner_broken above has already added the children and removed this virus from the
			// spawner's live count, so this check sees the count after the break.
			bool _isDone = VirusSpawner.Instance.DestoryViruAndCheckIsDone ();
			if (_isDone && Player.Instance.playerState != Player.PlayerState.die) {
				GameMgr.Instance.PassLevel ();
			}
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// A bullet applies one hit and is destroyed, so it cannot hit a second virus.
		if (other.gameObject.layer == Layer.bullet) {

			_effectPos = other.transform.position + new Vector3 (0, -1, -1);

			UpdateVirusState ();

			SoundSys.Instance.PlaySoundByType (SoundType.hit, 1, 1);

			Destroy (other.gameObject);
		} else if (other.gameObject.layer == Layer.player) {
			// Contact with the player ends the game unless the player is invincible, dead or
			// passing the level.
			if (Player.Instance.InvincibleState || Player.Instance.playerState == Player.PlayerState.die || Player.Instance.playerState == Player.PlayerState.passLevel) {
				return;
			}
			GameMgr.Instance.GameOver ();
		}
	}



	public void StartBingHitBehavior ()
	{
		// No slowdown is applied while the player is in flameout or the virus is in any non-normal
		// state. This also means a second hit during the 0.1 s window does not restart the timer.
		if (Player.Instance.playerState == Player.PlayerState.flameout) {
			return;
		}
		if (_virusState != VirusState.normal) {
			return;
		}
		isBingHit = true;
		bingHitTimer = 0.1f;
		bHitBeforVel = _rigidbody.velocity;
		_rigidbody.velocity = bHitBeforVel / 2;
		_virusState = VirusState.Binghit;

		HieEffect ();
	}

	void UpdateBingHitTimer ()
	{

		if (!isBingHit) {
			return;
		}

		bingHitTimer -= Time.deltaTime;
		if (bingHitTimer <= 0) {
			StopBingHitBehavior ();
		}

	}

	public void StopBingHitBehavior ()
	{
		_virusState = VirusState.normal;
		isBingHit = false;
		bingHitTimer = 0;
		// Restores the velocity captured when the hit began. For example, (0,-4,0) is halved to
		// (0,-2,0) for 0.1 s and then set back.
		_rigidbody.velocity = bHitBeforVel;
	}


	void DestorySelf ()
	{
		Destroy (gameObject);
	}

	void SlowDownSpeed ()
	{
		_virusState = VirusState.weak;
		// Writes the shared spawner multiplier, so viruses that run InitData while the buff is
		// active also start at 20% speed.
		_VirusSpawner.velocityPercent = 0.2f;
		_rigidbody.velocity = _velocityVec * _VirusSpawner.velocityPercent;
	}

	void EndSlowDownBuff ()
	{
		_virusState = VirusState.normal;
		_VirusSpawner.velocityPercent = 1;
		_rigidbody.velocity = _velocityVec * _VirusSpawner.velocityPercent;

	}

	void IncreaseSpeed ()
	{
		_virusState = VirusState.increase;

		// Saves the current velocity, doubles it, and EndIncreaseSpeed restores the saved value.
		BeforeV = _rigidbody.velocity;
		_rigidbody.velocity = BeforeV * 2;
	}

	void EndIncreaseSpeed ()
	{
		_virusState = VirusState.normal;
		_rigidbody.velocity = BeforeV;
	}

	void SleepSpeed ()
	{
		_virusState = VirusState.sleep;
		// Sleep cuts velocity to 10%, and EndSleep restores the saved value.
		BeforeSleep = _rigidbody.velocity;
		_rigidbody.velocity = BeforeSleep * 0.1f;
	}

	void EndSleep ()
	{
		_virusState = VirusState.normal;
		_rigidbody.velocity = BeforeSleep;
	}

	void ResetReduceNumber (int number)
	{
		reduceNumber = number;
	}




	///病毒材质控制
	void VirusMatercialControl ()
	{
		// The first entry whose type matches is used. If none matches, the materials stay
		// unchanged.
		VirusMaterial[] mArr = VirusSpawner.Instance._virusMaterials;
		VirusType curType = GetVirusType ();
		for (int i = 0; i < mArr.Length; i++) {
			if (mArr [i]._virusType == curType) {
				viruMode.GetComponent<MeshRenderer> ().material = mArr [i].virusMaterial;
				sphereMode.GetComponent<MeshRenderer> ().material = mArr [i].sphereMaterial;
				return;
			}
		}
	}


	VirusType GetVirusType ()
	{
		// Uses the same band edges as InitData. For example, at level 2 a count of 25 is above 24
		// but not above 30, so the virus shows Purple.
		VirusType _tempType = VirusType.Red;
		int realLevel = SceneControl.Instance.CurLevel * SceneControl.Instance.CurLevel;
		if (totalTime > baseNum * realLevel / 6 * 5) {
			_tempType = VirusType.Red;
		} else if (totalTime > baseNum * realLevel / 6 * 4) {
			_tempType = VirusType.Purple;
		} else if (totalTime > baseNum * realLevel / 6 * 3) {
			_tempType = VirusType.Blue;
		} else if (totalTime > baseNum * realLevel / 6 * 2) {
			_tempType = VirusType.BlueGreen;
		} else if (totalTime > baseNum * realLevel / 6) {
			_tempType = VirusType.Green;
		} else {
			_tempType = VirusType.Yellow;
		}

		return _tempType;
	}





	//动画播放
	void AnimationPlay ()
	{
		// Stopping the running pulse lets rapid hits restart it from the current scale instead of
		// running two pulses together.
		if (_curCorotine != null) {
			StopCoroutine (_curCorotine);
		}
		_curCorotine = StartCoroutine (VircusScaleAnimation ());
	}


	/// <summary>
	/// Shrinks to 90%, grows to 110% and then returns to rest. Each step covers 70% of the
	/// remaining distance, and each phase ends once the scale is within 0.01 of its target.
	/// </summary>
	IEnumerator VircusScaleAnimation ()
	{
		Vector3 _from = _scaleVec * 0.9f;
		Vector3 _to = _scaleVec * 1.1f;
		while (Mathf.Abs (Vector3.Distance (transform.localScale, _from)) > 0.01f) {
			transform.localScale = Vector3.Lerp (transform.localScale, _from, 0.7f);
			yield return new WaitForSeconds (Time.deltaTime);
		}

		while (Mathf.Abs (Vector3.Distance (transform.localScale, _to)) > 0.01f) {
			transform.localScale = Vector3.Lerp (transform.localScale, _to, 0.7f);
			yield return new WaitForSeconds (Time.deltaTime);
		}

		while (Mathf.Abs (Vector3.Distance (transform.localScale, _scaleVec)) > 0.01f) {
			transform.localScale = Vector3.Lerp (transform.localScale, _scaleVec, 0.7f);
			yield return new WaitForSeconds (Time.deltaTime);
		}
		// Snaps to the exact rest scale after the last phase stops within 0.01 of it.
		transform.localScale = _scaleVec;
	}
}

/// <summary>
/// Pairs a virus type with the materials for its model and its sphere; VirusMatercialControl looks
/// these up by type.
/// </summary>
[System.Serializable]
public class VirusMaterial
{
	public VirusType _virusType;
	public Material sphereMaterial;
	public Material virusMaterial;

}
