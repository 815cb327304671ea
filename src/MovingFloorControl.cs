/*
 * Moves every transform tagged MovingFloor under this object back and forth along one world axis.
 * Awake collects the floors in GetComponentsInChildren order. It gives the i-th floor the i-th
 * speed, range and start direction parsed from LevelManager's strings for
 * GlobalValue.currentLevel. Update flips each direction at its limits and FixedUpdate steps each
 * floor.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class MovingFloorControl : MonoBehaviour
{
    public List<Transform> movingFloorList;
    private Transform[] child;
    public MoveDirection[] curDirection;
    public float[] moveSpeed;
    public float[] moveRange;

    public float[] targetLeftPos;
    public float[] targetRightPos;

    public Vector3[] direction;

    public void Awake()
    {
        // GetComponentsInChildren includes this object's own transform, so it is moved too if
        // tagged MovingFloor.
        child = GetComponentsInChildren<Transform>();
        foreach (var obj in child)
        {
            if(obj.tag == "MovingFloor")
            {
                movingFloorList.Add(obj);
            }
        }

        moveSpeed = new float[movingFloorList.Count];
        direction = new Vector3[movingFloorList.Count];
        moveRange = new float[movingFloorList.Count];
        curDirection = new MoveDirection[movingFloorList.Count];
        targetLeftPos = new float[movingFloorList.Count];
        targetRightPos = new float[movingFloorList.Count];

        for (int i = 0; i < movingFloorList.Count; i++)
        {
            // Needs LevelManager.instance set before this Awake runs, and at least as many parsed
            // values for the level as there are floors.
            moveSpeed[i] = LevelManager.instance.GetMoveRangeOrSpeed(LevelManager.instance.MovingFloorMoveSpeedsStr[GlobalValue.currentLevel])[i];
            direction[i] = LevelManager.instance.GetinitDirection(LevelManager.instance.GetDirectionInt(LevelManager.instance.MovingFloorInitDirectionStr[GlobalValue.currentLevel])[i]);
            moveRange[i] = LevelManager.instance.GetMoveRangeOrSpeed(LevelManager.instance.MovingFloorMoveRangesStr[GlobalValue.currentLevel])[i];

            curDirection[i] = GetMovingFloorMoveDirection(direction[i]);

            // Limits sit symmetrically around the start position in world space. Example: x 3 and
            // range 2 give 1 to 5; vertical floors use y the same way.
            if (curDirection[i] == MoveDirection.horizontal)
            {
                targetRightPos[i] = movingFloorList[i].position.x + moveRange[i];
                targetLeftPos[i] = movingFloorList[i].position.x - moveRange[i];
            }
            else
            {
                targetRightPos[i] = movingFloorList[i].position.y + moveRange[i];
                targetLeftPos[i] = movingFloorList[i].position.y - moveRange[i];
            }
        }
    }

    public void Start()
    {

    }

    void Update()
    {
        for (int i = 0; i < movingFloorList.Count; i++)
        {
            if (curDirection[i] == MoveDirection.horizontal)
            {
                // Strict comparisons let a floor pass a limit by up to one step before turning
                // back.
                if (movingFloorList[i].position.x > targetRightPos[i])
                {
                    direction[i] = Vector3.left;
                }
                else if (movingFloorList[i].position.x < targetLeftPos[i])
                {
                    direction[i] = Vector3.right;
                }
            }
            else
            {
                if (movingFloorList[i].position.y > targetRightPos[i])
                {
                    direction[i] = Vector3.down;
                }
                else if (movingFloorList[i].position.y < targetLeftPos[i])
                {
                    direction[i] = Vector3.up;
                }
            }
        }
    }

    void FixedUpdate()
    {
        for (int i = 0; i < movingFloorList.Count; i++)
        {
            // Uses fixedDeltaTime, so the step stays the same whatever the frame rate; Update
            // changes the direction between steps. The step is in world space, as the limits are.
            movingFloorList[i].Translate(direction[i] * Time.fixedDeltaTime * moveSpeed[i], Space.World);
        }
    }

    public MoveDirection GetMovingFloorMoveDirection(Vector3 dir)
    {
        // Anything other than left or right, zero included, counts as vertical.
        if (dir == Vector3.left || dir == Vector3.right)
        {
            return MoveDirection.horizontal;
        }
        else
        {
            return MoveDirection.vertical;
        }
    }
}
