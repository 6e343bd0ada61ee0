/*
 * Moves a character with a CharacterController. Update slides it along +x at one unit per second
 * and holds the Animator Speed at 1. _Update contains an input-driven move with jumping and
 * gravity, and it updates Speed from the resulting x step.
 */
using UnityEngine;

public class SimpleMoveControl : MonoBehaviour {
	private CharacterController controller;
	private Animator	anime;

	public float speed = 6.0F;
	public float jumpSpeed = 8.0F;
	public float rotateSpeed = 10.0F;
	public float gravity = 20.0F;

	private Vector3 moveDirection = Vector3.zero;


	void Start()
	{
		controller = GetComponent<CharacterController>();
		anime = GetComponent <Animator> ();
	}

	void Update()
	{
		// Multiplying 1 by deltaTime keeps the speed at one unit per second regardless of frame
		// rate.
		controller.Move(new Vector3(1 * Time.deltaTime,0));
		anime.SetFloat("Speed",1);
	}

	void _Update()
	{

		// Input and jumping only take effect while grounded; in the air, the previous direction
		// carries over and gravity keeps accumulating.
		if (controller.isGrounded)
		{
			/* 方向キーから向きを設定 */
			moveDirection = new Vector3(Input.GetAxis("Horizontal") * -1, 0f, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			/* ジャンプさせたい時の処理はこっち */
			if(Input.GetButton("Jump"))
			{
				moveDirection.y = jumpSpeed;
			}

		}
		/* 重力での力を追加 */
		moveDirection.y -= gravity * Time.deltaTime;
		/* ここまでの計算結果を反映 */
		moveDirection *= Time.deltaTime;

		/* CharacterController のメソッド Move はここで一括して実行される */
		controller.Move(moveDirection);

		Debug.Log (moveDirection.x);
		anime.SetFloat("Speed",moveDirection.x);
	}
}
