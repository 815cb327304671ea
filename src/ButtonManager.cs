/*
 * Handles the on-screen buttons and drives the PlayerController singleton. The move buttons
 * replace the player's velocity along the axis the ground runs on, scaled by reverseDir. When the
 * player is on a box next to a floor, each move call also pushes the box with a growing force.
 * Releasing a move or jump button stops the player if grounded and resets that force. Jump needs
 * the player grounded and not already jumping.
 */
using UnityEngine;
using System.Collections;

public class ButtonManager : MonoBehaviour
{
    /// <summary>
    /// Grows by 0.4 on each move call made while on a box next to a floor; three calls without a
    /// release give 1.2. Every Exit handler resets it to 0.
    /// </summary>
    public float force = 0f;
    public float speed;
    public GameObject curClickBtn;//当前按钮记录
	public GameObject lastClickBtn;//最近按钮记录
    public GameObject leftbtn;
    public GameObject rightbtn;
    
	private static ButtonManager mInstance = null;
	
	public static ButtonManager instance
	{
		get
		{
			return mInstance;
		}
	}
    
	public void Awake()
	{
		mInstance = this;
	}

    public void ClickMoveRightBtn()//按下按钮 速度增加---Move末尾的Right/L表示按钮的位置方便写程序，不是速度
    {
        if (!PlayerController.instance.isFalling)
        {
            if (!PlayerController.instance.isHorizontalMove)/*地面是竖直方向*/
            {
                // Only the component along the ground's axis is replaced. The other component is
                // kept, so motion on that axis, such as falling, carries on.
                PlayerController.instance.rigid2d.velocity = new Vector2(PlayerController.instance.rigid2d.velocity.x, PlayerController.instance.reverseDir * speed);
            }
            else /*地面是垂直方向*/
            {
                PlayerController.instance.rigid2d.velocity = new Vector2(PlayerController.instance.reverseDir * speed, PlayerController.instance.rigid2d.velocity.y);
            }

			if(PlayerController.instance.isOnBox && PlayerController.instance.isNextToFloor)
			{
				force += 0.4f;
				// The right button pushes with the negated result of AddReverseForce and the left
				// button with the positive one, so the two directions push the box opposite ways.
				PlayerController.instance.curBox.transform.GetComponent<Rigidbody2D>().AddForce(-PlayerController.instance.AddReverseForce(Physics2D.gravity, force));
			}
        }
    }

	public void ClickTestRightBtn()
	{
		// Translate bypasses the rigidbody and moves 5 units per second along local x, scaled by
		// the frame time.
		PlayerController.instance.transform.Translate(new Vector3(5f * Time.deltaTime, 0, 0));
	}

	public void ClickTestLeftBtn()
	{
		PlayerController.instance.transform.Translate(new Vector3(-5f * Time.deltaTime, 0, 0));
	}
	
	/// <summary>
	/// Uses the value of force when the wait ends, not when it began; sign chooses the push
	/// direction.
	/// </summary>
	IEnumerator DelayAddForce(float time, int sign)
	{
		yield return new WaitForSeconds(time);
		PlayerController.instance.curBox.transform.GetComponent<Rigidbody2D>().AddForce(sign * PlayerController.instance.AddReverseForce(Physics2D.gravity, force));
	}
    
	public void ClickMoveLeftBtn()//负方向按钮，传入负的speed
    {
        if (!PlayerController.instance.isFalling)
        {
            if (!PlayerController.instance.isHorizontalMove)
            {
                PlayerController.instance.rigid2d.velocity = new Vector2(PlayerController.instance.rigid2d.velocity.x, PlayerController.instance.reverseDir * -speed);
            }
            else
            {
                PlayerController.instance.rigid2d.velocity = new Vector2(PlayerController.instance.reverseDir * -speed, PlayerController.instance.rigid2d.velocity.y);
            }

			if(PlayerController.instance.isOnBox && PlayerController.instance.isNextToFloor)
			{
				force += 0.4f;
				PlayerController.instance.curBox.transform.GetComponent<Rigidbody2D>().AddForce(PlayerController.instance.AddReverseForce(Physics2D.gravity,force));
			}
        }
    }

    //注：isHorizontalMove和isNextToFloor意义基本上相反
    public void ClickJumpBtn()/*猫咪跳跃*/
    {
        // isJumping is set inside this block, so repeated presses do nothing until it is cleared
        // again.
        if (!PlayerController.instance.isJumping && PlayerController.instance.isGround)
        {
            PlayerController.instance.isJumping = true;
			PlayerController.instance.isClickJump = true;
            // The direction is (horizontalJump, verticalJump) times jumpForce, applied with
            // AddForce's default continuous mode after the gravity scale is raised to 3.
            PlayerController.instance.transform.GetComponent<Rigidbody2D>().gravityScale = 3f;
            PlayerController.instance.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(PlayerController.instance.horizontalJump, PlayerController.instance.verticalJump)
                                                                                                * PlayerController.instance.jumpForce);
        	print("enter click jump btn method");
			
		}
    }

    public void ExitLeftBtn()
    {
		if (PlayerController.instance.isGround)
		{
			// Stopping only on the ground leaves a mid-air release from cutting short a jump or
			// fall.
			PlayerController.instance.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
        force = 0;
    }

    public void ExitRightBtn()
    {
		if (PlayerController.instance.isGround)
		{
			PlayerController.instance.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
        force = 0;
    }

    public void ExitJumpBtn()
    {
		if(PlayerController.instance.isGround)
		{
			PlayerController.instance.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			print("ExitJumpBtn");
		}
		force = 0;
    }
}
