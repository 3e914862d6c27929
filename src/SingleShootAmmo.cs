using System;
using UnityEngine;

/// <summary>
/// A pooled shot. It flies on its Rigidbody2D, damages what it hits (objects tagged targetTag)
/// with this ammo's damage type, and goes back to the pool after its last hit or once it leaves
/// the screen.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class SingleShootAmmo : MonoBehaviour, IReset
{
	/// <summary>
	/// Raised when the shot goes back to the pool, so a trail following it can end.
	/// </summary>
	public static event Action<GameObject> ammoReset;

	[Header("Hit")]
	public Tags.GameTags targetTag = Tags.GameTags.Enemy;
	public DamageSystem.DamageType damageType = DamageSystem.DamageType.Normal;
	/// <summary>
	/// How long a Fire, EMP or EMPMega hit acts.
	/// </summary>
	public float damageDuration = 2f;
	/// <summary>
	/// Set by the weapon for each shot; enemy shots keep the prefab's value.
	/// </summary>
	public int DamagePoints;

	/// <summary>
	/// Speed gained per second along the shot's up after SetAcceleration (rockets).
	/// </summary>
	[Header("Flight")]
	public float acceleration = 2f;

	/// <summary>
	/// Pooled FX (with an FXHelper) that follows a shot shown with its trail; empty for none.
	/// </summary>
	[Header("Trail")]
	public string trailFXName = "";

	Rigidbody2D rb2d;
	int hitsLeft;
	bool accelerating;

	void Awake()
	{
		rb2d = GetComponent<Rigidbody2D>();
	}

	#region Initialize
	/// <summary>
	/// isDoubleDamage: the unit's DamagePoints are already doubled by UnitParameters, so the shot
	/// carries them as they are. showTrail: visible shots bring their trail, the invisible damagers
	/// pass false. maxHits: how many targets the shot damages before it is spent (1 a plain shell,
	/// 2 the rebound shot, 100 the rail's pass-through bullet).
	/// </summary>
	public void Initialize(bool isDoubleDamage, bool showTrail, int maxHits)
	{
		hitsLeft = maxHits;
		if (showTrail && trailFXName != "")
		{
			GetTrail().FollowObject(gameObject);
		}
	}

	/// <summary>
	/// As above, the trail's particles simulating in the given space.
	/// </summary>
	public void Initialize(bool isDoubleDamage, bool showTrail, int maxHits, ParticleSystemSimulationSpace space)
	{
		hitsLeft = maxHits;
		if (showTrail && trailFXName != "")
		{
			GetTrail().FollowObject(gameObject, space);
		}
	}

	FXHelper GetTrail()
	{
		GameObject trail = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.FX, trailFXName);
		trail.transform.position = transform.position;
		return trail.GetComponent<FXHelper>();
	}

	public void SetDamage(int dmg)
	{
		DamagePoints = dmg;
	}

	public void SetVelocity(float speed, Vector3 dir)
	{
		accelerating = false;
		rb2d.velocity = dir.normalized * speed;
	}

	/// <summary>
	/// Starts from rest and speeds up along the shot's own up.
	/// </summary>
	public void SetAcceleration()
	{
		rb2d.velocity = Vector2.zero;
		accelerating = true;
	}
	#endregion

	#region Flight
	void Update()
	{
		if (accelerating)
		{
			rb2d.velocity += (Vector2)(transform.up * (acceleration * Time.deltaTime));
		}

		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
		if (screenPos.x < 0 || screenPos.x > Screen.width || screenPos.y < 0 || screenPos.y > Screen.height)
		{
			ReturnToPool();
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		Hit(col);
	}

	/// <summary>
	/// A shot with a solid collider (the rebound shot bounces) hits the same way.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col)
	{
		Hit(col.collider);
	}

	/// <summary>
	/// The hit goes to the DamageSystem of the object hit (or of its parent unit). A shot fresh
	/// from the pool has no hits until Initialize.
	/// </summary>
	void Hit(Collider2D col)
	{
		if (hitsLeft > 0 && col.CompareTag(Tags.TagValues[(int)targetTag]))
		{
			hitsLeft--;
			DamageSystem target = col.gameObject.GetComponentInParent<DamageSystem>();
			target.ReceiveDamage(DamagePoints, Singleton<GameManager>.Instance.GetObjectDataFor(target.gameObject), damageType, damageDuration);

			if (hitsLeft == 0)
			{
				ReturnToPool();
			}
		}
	}

	void ReturnToPool()
	{
		Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
	}
	#endregion

	#region Reset
	public void ResetToDefaults()
	{
		rb2d.velocity = Vector2.zero;
		accelerating = false;
		hitsLeft = 0;
		if (ammoReset != null)
		{
			ammoReset(gameObject);
		}
	}
	#endregion
}
