/*
 * Flies the player's fighter. Start copies HP, loads, cool time and speed from the fighter row
 * that the menu's carousel chose, then refreshes the buttons and the HP bar. Update does nothing
 * while the game is paused; otherwise it moves the plane by tilt, fires the gun and missiles when
 * their timers allow, and counts the shield down. A bomb needs InitBomb before Bomb, while Dummy
 * checks its own timer and count.
 */
using UnityEngine;

// The player's fighter: the one that the menu's carousel shows, with its load from the fighter table.
public class AirplaneCtl : MonoBehaviour
{
	public int tableIndex;
	public int hp;
	public int bombCnt;
	public int missileCnt;
	public int dummyCnt;
	public float dummyCoolTime;
	public float speed;
	public float boosterUpAdd = 10f;
	public float gunCoolTime = 0.1f;
	public float missileCoolTime = 1f;
	public float AvoidabilityTimeBackup;

	public bool isBoosterUp;
	public bool isGun;
	public bool isMissile;
	public bool isAdReload;
	public bool isAdhp;
	public bool isAdShild;
	public bool isAdTime;

	public GameObject bullet;
	public GameObject missile;
	public GameObject bomb;
	public GameObject flechette;
	public GameObject gunAim;
	public int shieldEffect;
	public Transform w1_plane_dy_smoke02;

	Vector3 neutral;
	bool bombReady;
	float gunTimer, missileTimer, dummyTimer, avoidabilityTime;
	GameObject shield;

	void Awake()
	{
		TagMgr.AirplaneCtl = this;
	}

	void Start()
	{
		// MainPivot.idx is static, so the carousel's choice carries over into the game scene.
		tableIndex = MainPivot.idx;
		TableMgr.Fighter f = TableMgr.fighter[tableIndex];
		hp = f.HP;
		bombCnt = f.BombLoad;
		missileCnt = f.RocketLoad;
		dummyCnt = f.FlechetteLoad;
		dummyCoolTime = f.FlechCoolTime;
		speed = MoveSpeed();
		// The timers start full, so the first shot of each weapon fires at once.
		gunTimer = gunCoolTime;
		missileTimer = missileCoolTime;
		dummyTimer = dummyCoolTime;
		InitAcceleration();
		TagMgr.BtnBomb.Init();
		TagMgr.BtnMissile.Init();
		TagMgr.BtnDummy.Init();
		TagMgr.AirPlaneHP.Init();
	}

	void Update()
	{
		if (TagMgr.GameMgr.isPause)
			return;
		float dt = Time.deltaTime;
		gunTimer += dt;
		missileTimer += dt;
		dummyTimer += dt;

		Vector3 tilt = Input.acceleration - neutral;
		// Tilt is measured from the neutral reading, and z is fixed at 1, so the plane always
		// moves forward; for example, speed 10 and dt 0.1 with no tilt moves it 1 unit.
		transform.localPosition += new Vector3(tilt.x, tilt.y, 1f) * (speed * dt);

		// Ready resets the timer only when it returns true, so a held gun fires once per
		// gunCoolTime, for example every 0.1 s.
		if (isGun && Ready(ref gunTimer, gunCoolTime))
			Fire(bullet);
		if (isMissile && Ready(ref missileTimer, missileCoolTime))
		{
			if (missileCnt > 0)
			{
				missileCnt--;
				Fire(missile);
				TagMgr.BtnMissile.Init();
			}
			else
				TagMgr.GameUIMgr.Activerocket_empty_text();
		}
		// The countdown runs only while positive, and the shield is destroyed in the frame it
		// crosses zero, for example 0.05 minus a dt of 0.1.
		if (avoidabilityTime > 0f && (avoidabilityTime -= dt) <= 0f && shield != null)
			Destroy(shield);
	}

	static bool Ready(ref float timer, float coolTime)
	{
		if (timer < coolTime)
			return false;
		timer = 0f;
		return true;
	}

	void Fire(GameObject prefab)
	{
		GameObject shot = (GameObject)Instantiate(prefab);
		shot.transform.localPosition = transform.localPosition;
	}

	public float MoveSpeed()
	{
		return TableMgr.fighter[tableIndex].Speed;
	}

	// The tilt that counts as level flight.
	public void InitAcceleration()
	{
		neutral = Input.acceleration;
	}

	public void InitBomb()
	{
		if (bombCnt > 0)
			bombReady = true;
		else
			TagMgr.GameUIMgr.ActiveBomb_empty_text();
	}

	public void Bomb()
	{
		if (!bombReady)
			return;
		// Clearing bombReady means each InitBomb allows exactly one bomb.
		bombReady = false;
		bombCnt--;
		Fire(bomb);
		TagMgr.BtnBomb.Init();
	}

	public void Dummy()
	{
		// The count is checked first, so with none left the timer is not reset. Failing either
		// check shows the empty text.
		if (dummyCnt > 0 && Ready(ref dummyTimer, dummyCoolTime))
		{
			dummyCnt--;
			Fire(flechette);
			TagMgr.BtnDummy.Init();
		}
		else
			TagMgr.GameUIMgr.Activerefresh_empty_text();
	}

	// Invincible for AvoidabilityTimeBackup seconds.
	public void StartAvoidability()
	{
		avoidabilityTime = AvoidabilityTimeBackup;
	}

	public void CreateAvoidabilityEffect()
	{
		// An older shield is removed first, so at most one is kept; the new one becomes a child
		// and moves with the plane.
		if (shield != null)
			Destroy(shield);
		shield = TagMgr.EffectMgr.Create(shieldEffect, Vector3.zero);
		shield.transform.parent = transform;
	}

	public void GunAmiOnOff(bool on)
	{
		gunAim.SetActive(on);
	}
}
