/*
 * Moves a group of blocks every fixed step with optional constant rotation and vertical or
 * horizontal back-and-forth. The back-and-forth runs between the start position and a target
 * coordinate by flipping the sign of the speed at each end. Both rotation flags together cancel
 * out.
 */
using UnityEngine;

public class blocksGroupScript : MonoBehaviour {
	
	public bool isRotatingRightBool, isRotatingLeftBool;
	public float rotatingSpeed = 100;
	
	public bool isVerticalMovementBool;
	public float verticalMoveToPoint;
	private Vector3 verticalStartPosition, verticalStartPositionNormalized;
	private Vector3 verticalEndPosition, verticalEndPositionNormalized;
	public float verticalSpeed = 1;
	private bool verticalFirst = true;
	
	public bool isHorisontalMovementBool;
	public float horizontalMoveToPoint;
	private Vector3 horizontalStartPosition, horizontalStartPositionNormalized;
	private Vector3 horizontalEndPosition, horizontalEndPositionNormalized;
	public float horizontalSpeed = 1;
	private bool horizontalFirst = true;
	
	// Use this for initialization
	void Start () {
		verticalStartPosition = transform.position;
		
		verticalEndPosition = new Vector3(verticalStartPosition.x, verticalMoveToPoint, verticalStartPosition.z);
		
		
		horizontalStartPosition = transform.position;
		
		
		horizontalEndPosition = new Vector3(horizontalMoveToPoint, horizontalStartPosition.z, horizontalStartPosition.z);
		
		
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate()
	{
		rotatingMethod();
		verticalMovementMethod();
		horisontalMovementMethod();
	}
	
	private void rotatingMethod()
	{
		if (isRotatingRightBool)
		{
			// rotatingSpeed is in degrees per second.
			transform.Rotate(Vector3.forward * Time.deltaTime * rotatingSpeed);
		}
		if (isRotatingLeftBool)
		{
			transform.Rotate(Vector3.back * Time.deltaTime * rotatingSpeed);
		}
	}
	
	private void verticalMovementMethod()
	{
		if (isVerticalMovementBool)
		{
			if (transform.position.y <= verticalStartPosition.y)
			{
				if (transform.position.y <= verticalStartPosition.y)
				{
					// The group starts at its start point, so the flip is skipped once and it
					// first heads the way the sign of speed points; after that each return turns
					// it back. With start 0, target 2 and speed 1 it rises to 2, falls to 0 and
					// rises again.
					if (!verticalFirst){
						verticalSpeed = verticalSpeed*-1;
					}
					if (verticalFirst)
					{
						verticalFirst = false;
					}
				}
			}
			
			if (transform.position.y >= verticalEndPosition.y)
			{
				verticalSpeed = verticalSpeed*-1;
			}
			
			float verticalStep = Time.deltaTime * verticalSpeed;
			// Translate moves along the group's local axes, whereas the end tests read its world
			// position.
			transform.Translate(0, verticalStep, 0);
		}
	}
	private void horisontalMovementMethod()
	{
		if (isHorisontalMovementBool)
		{
			if (transform.position.x <= horizontalStartPosition.x)
			{
				if (transform.position.x <= horizontalStartPosition.x)
				{
					if (!horizontalFirst){
						horizontalSpeed = horizontalSpeed*-1;
					}
					if (horizontalFirst)
					{
						horizontalFirst = false;
					}
				}
			}
			// Only the x of the end position is compared.
			if (transform.position.x >= horizontalEndPosition.x)
			{
				horizontalSpeed = horizontalSpeed*-1;
			}
	
			float horizontalStep = Time.deltaTime * horizontalSpeed;
			transform.Translate(horizontalStep, 0, 0);
		}
	}
}
