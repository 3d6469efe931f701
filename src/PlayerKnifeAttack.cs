/*
 * Picks the nearest enemy in the knife range and starts knife attacks on the player's Animator.
 * Each frame, Update rescans KnifeRange's enemy list, but only when its count has changed, and
 * stores the closest one in Enemy. Attack reads Enemy to turn the player toward it before firing
 * the knife animation. NoAttack sets IsAttcaked, which blocks further attacks until Attacked or
 * BigAttacked clears it. KnifeAudio plays one of seven clips by index, and the KnifeLight methods
 * switch the weapon trail set up in Start.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class PlayerKnifeAttack : MonoBehaviour
{
	public static PlayerKnifeAttack instance;
	/// <summary>
	/// Starts true so that the first Update always computes a target.
	/// </summary>
	private bool IsExistenceEnemy = true;
	private Animator Animator;
	[HideInInspector]
	public bool IsAttcaked;
	[HideInInspector]
	public bool IsDamaged;
	/// <summary>
	/// Enemy count seen at the last rescan; a change in KnifeRange's list triggers a new scan.
	/// </summary>
	private int CollidersCount;
	private GameObject NearestEnemy;
	[HideInInspector]
	public GameObject Enemy;
	public AudioClip KnifeAudio1;
	public AudioClip KnifeAudio2;
	public AudioClip KnifeAudio3;
	public AudioClip KnifeAudio4;
	public AudioClip KnifeAudio5;
	public AudioClip KnifeAudio6;
	public AudioClip KnifeAudio7;
	[HideInInspector]
	public int KnifeIndex = 0;

	void Start ()
	{
		instance = this;
		Animator = GetComponent<Animator> ();
		knfielight.Init ();
	}

	void Update ()
	{
		if (Player.instance.IsDead)
			return;
		// Rescans only when the list size differs from the cached count, so the same-sized list is
		// not searched every frame.
		if (CollidersCount != KnifeRange.instance.Enemys.Count)
			IsExistenceEnemy = true;
		if (IsExistenceEnemy) {
			if (KnifeRange.instance.Enemys.Count > 1) {
				NearestEnemy = KnifeRange.instance.Enemys [0];
				// Compares entries 1 to Count-1 against the running nearest, skipping nulls and
				// replacing a null start. With distances [5, 3, 8], entry 1 wins and stays
				// nearest.
				for (int i = 0; i < KnifeRange.instance.Enemys.Count - 1; i ++) {
					if (KnifeRange.instance.Enemys [i + 1] != null)
						if (NearestEnemy == null || Vector3.Distance (transform.position, NearestEnemy.transform.position) > Vector3.Distance (transform.position, KnifeRange.instance.Enemys [i + 1].transform.position)) {
							NearestEnemy = KnifeRange.instance.Enemys [i + 1];
						}
				}
			} else if (KnifeRange.instance.Enemys.Count == 1) {
				NearestEnemy = KnifeRange.instance.Enemys [0];
				CollidersCount = 1;
			} else if (KnifeRange.instance.Enemys.Count == 0) {
				NearestEnemy = null;
				CollidersCount = 0;
				Enemy = null;
			}
			// If every entry was null, NearestEnemy stays null and CollidersCount is not updated,
			// so the next frame scans again.
			if (NearestEnemy != null) {
				CollidersCount = KnifeRange.instance.Enemys.Count;
				Enemy = NearestEnemy;
			}
			IsExistenceEnemy = false;
		}
	}

	public void Attack ()
	{
		if (Player.instance.IsDead)
			return;
		if (!Player.instance.IsNoToChange ("刀"))
			return;
		if (Player.instance.id < 8000)
			Player.instance.ChangeKnife ();
		// Attacks only when no attack is in progress and the player id is at least 8001.
		if (!IsAttcaked && Player.instance.id >= 8001) {
			for (int i = 0; i < MyBag.instance.UseItems.Length; i++) {
				MyBag.instance.UseItems [i].GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
			}
			if (Enemy != null && Vector3.Distance (Enemy.transform.position, transform.position) < 20f) {
				// Auto-facing happens only when both Posx and Posy have a magnitude under 0.3.
				if (Mathf.Abs (Player.instance.Posx) < 0.3f && Mathf.Abs (Player.instance.Posy) < 0.3f) {
					Quaternion StartRotation = transform.rotation;
					Vector3 EnemyPos = Enemy.transform.position;
					// Keeps the player's own height so LookAt turns only around the vertical axis.
					EnemyPos = new Vector3 (EnemyPos.x, transform.position.y, EnemyPos.z);
					transform.LookAt (EnemyPos);
					// Quaternion.Slerp clamps t to 1, so at 60 fps (deltaTime about 0.0167, t
					// about 1.67) the full LookAt rotation is kept.
					transform.rotation = Quaternion.Slerp (StartRotation, transform.rotation, Time.deltaTime * 100);
				}
				Animator.SetTrigger ("Knife");
				Animator.SetInteger ("WeaponType", 8);
			}
            else {
                Animator.SetTrigger("Knife");
                Animator.SetInteger("WeaponType", 8);
            }
		}
	}

	public void NoAttack ()
	{
		IsAttcaked = true;
		IsDamaged = false;
	}

	public void Attacked ()
	{
		IsAttcaked = false;
	}

    public void BigAttacked()
    {
        IsAttcaked = false;
    }

	public void KnifeAudio (int i)
	{
		KnifeIndex = i;
		// Playback is skipped when the slider is at or below 0.05; the slider value also sets the
		// volume. Indices outside 1 to 7 are stored but play nothing.
		if (SetUpController.instance.SoundSlider.value > 0.05f) {
			switch (KnifeIndex) {
			case 1:
				AudioSource.PlayClipAtPoint (KnifeAudio1, GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				break;
			case 2:
				AudioSource.PlayClipAtPoint (KnifeAudio2, GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				break;
			case 3:
				AudioSource.PlayClipAtPoint (KnifeAudio3, GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				break;
			case 4:
				AudioSource.PlayClipAtPoint (KnifeAudio4, GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				break;
			case 5:
				AudioSource.PlayClipAtPoint (KnifeAudio5, GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				break;
			case 6:
				AudioSource.PlayClipAtPoint (KnifeAudio6, GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				break;
			case 7:
				AudioSource.PlayClipAtPoint (KnifeAudio7, GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				break;
			}
		}
	}

	public void KnifeIndexZero ()
	{
		KnifeIndex = 0;
	}

	/// <summary>
	/// Initialised in Start and switched on and off by KnifeLightStart and KnifeLightEnd.
	/// </summary>
	public XftWeapon.XWeaponTrail knfielight;

    public void KnifeLightStart()
    {
        knfielight.Activate();
    }

    public void KnifeLightEnd()
    {
        knfielight.Deactivate();
    }
}
