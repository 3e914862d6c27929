using UnityEngine;

/// <summary>
/// Warp effect: the enemy is moved onto the warp with its collider off, grows from scale 0 to 1
/// over 0.5 s while drifting down, then gets its collider back.
/// </summary>
public class WarpJump : MonoBehaviour
{
	public ParticleSystem wormholeParticleEffect;

	Color color;

	void Awake() // sets the alpha of the warp color and stops the particles
	{
		color.a = 0;
		wormholeParticleEffect.Stop();
	}

	void OnDisable()
	{
		// A cancelled tween never reaches AfterTeleport, so an enemy caught mid-warp keeps its
		// collider disabled.
		LeanTween.cancel(this.gameObject);
	}

	void WarpEnemy(GameObject enemy) // the actual method that does the warp
	{
		wormholeParticleEffect.Play(true); // starts the particles on the warp effect
		enemy.transform.position = this.transform.position; // moves the enemy onto the warp

		// The tween is tied to this.gameObject, which is what the cancel in OnDisable targets.
		LeanTween.value(this.gameObject, 0.0f, 1.0f, 0.5f).setOnUpdate(ChangeScale, null).setOnUpdateParam(enemy).setOnComplete(AfterTeleport).setOnCompleteParam(enemy);																  
	}

	void ChangeScale(float scale, object enemy) //Changes the scale of the enemy to the scale each frame passed in from the leanTween
	{
		GameObject tempEnemy = (GameObject)enemy;
		tempEnemy.transform.localScale = new Vector3(scale, scale, scale);
		// One unit per second along the enemy's local down axis, about 0.5 units over the whole
		// tween.
		tempEnemy.transform.Translate(0f, -Time.deltaTime, 0f);// This moves the ship down each as each frame is rendered.

	}

	void AfterTeleport(object enemy) // called when the teleport tween is done
	{		
		GameObject tempEnemy = (GameObject)enemy;
		tempEnemy.GetComponent<Collider2D>().enabled = true; // turns collider back on, for use in a different script.
		wormholeParticleEffect.Stop(true);// after the wormhole closes we can stop the particles.
	}

	public void EnterWarp(GameObject enemy) // called in a different script when the collider is triggered
	{
		enemy.GetComponent<Collider2D>().enabled = false; // turns off collider on enemy so it does not trigger again.
		
		enemy.transform.localScale = new Vector3(0,0,0); // sets local scale to 0 before open is done
		WarpEnemy(enemy);
	}
}
