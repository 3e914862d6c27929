/*
 * Runs a timed wormhole unit that pulls in enemies and then removes itself. The init event for the
 * parent reads LifeTime, enables the trigger collider and starts FireWeapon. FireWeapon plays
 * looping sound and particles for that long, turns the trigger off, waits 1.5 s more and kills the
 * unit. Meanwhile, any non-mothership enemy entering the trigger is tweened into the center and
 * removed through DieSilently.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WormholeWeapon : MonoBehaviour, IReset, IInitialize, IWeapon
{
    public GameObject parent;
    public ParticleSystem CoreEffect;
    public ParticleSystem SuckEffect;

    DefenseUnit dunitScript;
    UnitParameters unitParams;
    float lifetime;
    Collider2D col2d;
    AudioSource audioSource;

    private void Awake()
    {
        col2d = GetComponent<Collider2D>();
    }

    #region Unity methods
    void OnEnable()
    {
        DefenseUnit.initDUnit += HandleinitDUnit;
    }

    void OnDisable()
    {
        DefenseUnit.initDUnit -= HandleinitDUnit;
    }

    /// <summary>
    /// Initialize must have run first, because unitParams is read here.
    /// </summary>
    void HandleinitDUnit(GameObject DUnit, DefenseUnit DUnitScript)
    {
        if (DUnit == parent)
        {
            lifetime = unitParams.LifeTime;
            CoreEffect.startLifetime = lifetime;
            col2d.enabled = true;
            StartCoroutine(FireWeapon());
        }
    }
    #endregion

    #region Initialization
    public void Initialize()
    {
        dunitScript = parent.GetComponent<DefenseUnit>();
        unitParams = parent.GetComponent<UnitParameters>();
    }
    #endregion

    #region Weapon
    /// <summary>
    /// Example: a LifeTime of 3 keeps the trigger open for 3 s and calls KillIt at about 4.5 s.
    /// </summary>
    public IEnumerator FireWeapon()
    {
        PlaySoundEffect();
        CoreEffect.Play(false);
        SuckEffect.Play(true);
        yield return new WaitForSeconds(lifetime);
        SuckEffect.Stop(true);
        CoreEffect.Stop();
        col2d.enabled = false;
        StopSoundEffect();
        yield return new WaitForSeconds(1.5f);
        dunitScript.KillIt();
    }

    void PlaySoundEffect()
    {
        audioSource = Singleton<AudioManager>.Instance.PlayAudioClip("wormhole",
            0.5f, true, true, LeanTweenType.linear);
    }

    void StopSoundEffect()
    {
        Singleton<AudioManager>.Instance.StopAudioSource(audioSource, 0.5f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag(Tags.TagValues[(int)Tags.GameTags.Enemy]))
        {
            SuckEnemyToNetherworld(col.gameObject);
        }
    }

    /// <summary>
    /// The enemy's collider is turned off first, so no further contacts register while it is pulled
    /// in. After the 0.5 s move and shrink to zero, the enemy is passed to KillEnemySilently.
    /// </summary>
    void SuckEnemyToNetherworld(GameObject enemy)
    {
        Enemy e = enemy.GetComponent<Enemy>();
        if(!e.IsMothership)
        {
            e.Col2D.enabled = false;
            LeanTween.move(enemy, gameObject.transform.position, 0.5f);
            LeanTween.scale(enemy, new Vector3(0, 0, 0), 0.5f)
                .setOnComplete(KillEnemySilently)
                .setOnCompleteParam(enemy);
        }
    }

    void KillEnemySilently(object e)
    {
        GameObject enemy = (GameObject)e;
        enemy.GetComponent<DeathSystem>().DieSilently();
    }
    #endregion

    #region Reset
    public void ResetToDefaults()
    {
        CoreEffect.Stop();
        SuckEffect.Stop();
        col2d.enabled = false;
        audioSource = null;
    }
    #endregion
}
