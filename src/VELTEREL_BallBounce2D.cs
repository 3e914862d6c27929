/*
 * Bounces Target's Rigidbody2D off colliders whose tag is listed in collisionTags, at a fixed
 * speed of 5. Each physics step it records how far Target moved. On collision, that direction is
 * reflected about the contact normal.
 */
using UnityEngine;
using System.Collections.Generic;

public class VELTEREL_BallBounce2D : MonoBehaviour
{
	private float speed = 5f;

	public GameObject Target;

	public List<Tags.GameTags> collisionTags;

	private Rigidbody2D rb2d;

	private Vector3 pos3D;
	private Vector2 pos2D;

	private Vector2 velocity;
	private Vector2 lastPos;

	private List<string> colTagsList = new List<string>();

	void Awake()
	{
		rb2d = Target.GetComponent<Rigidbody2D>();

		// The enum tags are turned into strings once, so they can be compared with Collider2D.tag.
		for (int i = 0; i < collisionTags.Count; i++)
		{
			colTagsList.Add(collisionTags[i].ToString());
		}
	}

	void FixedUpdate()
	{
		pos3D = Target.transform.position;

		pos2D = new Vector2(pos3D.x, pos3D.y);

		// This is the displacement per physics step, not per second; only its direction is used.
		velocity = pos2D - lastPos;

		lastPos = pos2D;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		print("collider tag: " + col.collider.tag);

		if (colTagsList.Contains(col.collider.tag))
		{
			print("reflecting");
			Vector3 norm = col.contacts[0].normal;
			Vector3 fwd = velocity.normalized;
			Vector3 reflect = Vector3.Reflect(fwd, norm).normalized;
			rb2d.velocity = new Vector2(reflect.x, reflect.y) * speed;
		}
	}
}
