/*
 * Builds four edge pieces around every floor listed by LevelManager when the scene starts, cloning
 * the whiteSide template once per side. Start decides this per floor. Pieces for floors tagged
 * "floor" are parented to this object and placed from the floor's own position and scale by
 * CreateWhiteSide. Pieces for any other floor become children of that floor and get fixed local
 * offsets from CreateWhiteSideForMovingFloor. For an unrotated floor, side index 0 to 3 means
 * above, below, left and right, and every piece is added to LevelManager's fadeObjs list.
 */
using UnityEngine;


public class WhiteSideCreater : MonoBehaviour {
    //参考replay出来的棋盘创建重叠背景（因为有重叠部分要从直接白的部分向中部渐变所以要根据棋盘算法来创作才能达到效果）

	public GameObject whiteSide;//一块共用区块（里面有个渐变灰加白色的图。）
    /// <summary>
    /// Holds only the most recent copy, because Start overwrites it on each of the 4 × floors.Count
    /// iterations; earlier copies stay reachable only through fadeObjs or the hierarchy.
    /// </summary>
    public GameObject _whiteside;//定义复制出来的个体
    /// <summary>
    /// Passed into both placement methods by value, so writes to their _dirpos parameter never
    /// reach this field (Vector3 is a struct); some branches of CreateWhiteSide assign dirPos
    /// directly and do change it.
    /// </summary>
    public Vector3 dirPos;//定义坐标
	
	void Awake () {
		
	}
    //这个是上下走方块的棋盘复制
    public void CreateWhiteSideForMovingFloor(int dirint, GameObject floor, GameObject obj, Vector3 _dirpos)//第一个是方向（上下左右）然后是共用区块，复制出的物体图块，坐标
    {
        switch (dirint) { 
            case 0:
                // Only an exact z angle of 90 takes this branch; 270, or a value slightly off 90,
                // falls to the else branch.
                if (floor.transform.localEulerAngles.z == 90)
                {//走左右不变
                    // Under a 90° parent rotation local +x maps to world up, so the upper side
                    // uses an x offset here.
                    _dirpos = new Vector3(2.56f, 0, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    obj.transform.localScale = new Vector3(5f, -3.25f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 0);//赋值角度
                }
                else {
                    _dirpos = new Vector3(0, 2.56f, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//跟具上左右变
                    // Chooses the scale pair by which floor axis is longer. Floor scale (3, 1)
                    // gives (4, -20.72761), while (1, 3) or a square floor gives (5, -3.25), since
                    // the test is strict.
                    if (floor.transform.localScale.x > floor.transform.localScale.y)
                    {//这个小棋盘是特殊情况控制其横纵比例
                        obj.transform.localScale = new Vector3(4f, -20.72761f, 1);//赋值尺寸//赋值比例
                    }
                    else {
                        obj.transform.localScale = new Vector3(5f, -3.25f, 1);//赋值尺寸//赋值比例
                    }
					obj.transform.localEulerAngles = new Vector3(0, 0, 0);//赋值角度
                }
                break;
            case 1:
                if (floor.transform.localEulerAngles.z == 90)
                {//走左右不变
                    // Opposite of case 0: negative offset and a 180° turn; local -x under a 90°
                    // parent maps to world down.
                    _dirpos = new Vector3(-2.56f, 0, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    obj.transform.localScale = new Vector3(5f, -3.25f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 180);//赋值角度
                }
                else {
                    _dirpos = new Vector3(0, -2.56f, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//跟具上左右变
                    if (floor.transform.localScale.x > floor.transform.localScale.y)
                    {//这个小棋盘是特殊情况控制其横纵比例
						obj.transform.localScale = new Vector3(4f, -20.72761f, 1);//赋值尺寸//赋值比例
                    }
                    else {
                        obj.transform.localScale = new Vector3(5f, -3.25f, 1);//赋值尺寸//赋值比例
                    }
					obj.transform.localEulerAngles = new Vector3(0, 0, 180);//赋值角度
                }
                break;
            case 2:
                if (floor.transform.localEulerAngles.z == 90)
                {
                    // With the 90° parent rotation, local +y maps to world left, so the left side
                    // uses a +y offset.
                    _dirpos = new Vector3(0, 2.56f, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
					obj.transform.localScale = new Vector3(4f, -20.72762f, 1);//赋值比例
					obj.transform.localEulerAngles = new Vector3(0, 0, 90);//赋值角度
                }
                else {
                    _dirpos = new Vector3(-2.56f, 0, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    // Here the two scale pairs are swapped relative to cases 0 and 1: the wider
                    // floor gets (5, -3.25) and the other gets (4.12, -20.72761).
                    if (floor.transform.localScale.x > floor.transform.localScale.y)
                    {//这个小棋盘是特殊情况控制其横纵比例
                        obj.transform.localScale = new Vector3(5f, -3.25f, 1);//赋值尺寸//赋值比例
                    }
                    else {
						obj.transform.localScale = new Vector3(4.12f, -20.72761f, 1);//赋值尺寸//赋值比例
                    }
					obj.transform.localEulerAngles = new Vector3(0, 0, 90);//赋值角度
                }
                break;
            case 3:
                if (floor.transform.localEulerAngles.z == 90)
                {
                    // Local -y under a 90° parent maps to world right, matching the unrotated +x
                    // offset below.
                    _dirpos = new Vector3(0, -2.56f, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    obj.transform.localScale = new Vector3(4f, -20.72762f, 1);//赋值尺寸//赋值比例
					obj.transform.localEulerAngles = new Vector3(0, 0, 270);//赋值角度
                }
                else {
                    _dirpos = new Vector3(2.56f, 0, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    if (floor.transform.localScale.x > floor.transform.localScale.y)
                    {//这个小棋盘是特殊情况控制其横纵比例
                        obj.transform.localScale = new Vector3(5f, -3.25f, 1);//赋值尺寸//赋值比例
                    }
                    else {
						obj.transform.localScale = new Vector3(4.12f, -20.72761f, 1);//赋值尺寸//赋值比例
                    }
					obj.transform.localEulerAngles = new Vector3(0, 0, 270);//赋值角度
                }
                break;
          }
    }
    //这个事正常棋盘的复制
    public void CreateWhiteSide(int dirint,GameObject floor, GameObject obj ,Vector3 _dirpos) {//第一个是方向（上下左右）然后是共用区块，复制出的物体图块，坐标
        switch (dirint) { 
            case 0:
                if (floor.transform.localEulerAngles.z == 90)
                {//走左右不变
                    // At 90° the floor's x scale runs vertically, so the offset uses scale.x and
                    // the width uses scale.y. For example, position (0,0) and scale (2,3) give a
                    // piece at (0, 5.12) with x scale 4*3+0.12 = 12.12.
                    _dirpos = new Vector3(floor.transform.localPosition.x, floor.transform.localPosition.y + (2.56f * floor.transform.localScale.x), 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    // The y scale is a constant negative value that mirrors the sprite vertically;
                    // only the x scale follows the floor.
                    obj.transform.localScale = new Vector3(4f * floor.transform.localScale.y + 0.12f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 0);//赋值角度
                }
                else {
                    // Unrotated example: position (1,0) and scale (2,3) give (1, 7.68), with x
                    // scale 4*2+0.06 = 8.06.
                    _dirpos = new Vector3(floor.transform.localPosition.x, floor.transform.localPosition.y + (2.56f * floor.transform.localScale.y), 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//跟具上左右变
					obj.transform.localScale = new Vector3(4f*floor.transform.localScale.x+0.06f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 0);//赋值角度
                }
                break;
            case 1:
                if (floor.transform.localEulerAngles.z == 90)
                {//走左右不变
                    _dirpos = new Vector3(floor.transform.localPosition.x, floor.transform.localPosition.y - (2.56f * floor.transform.localScale.x), 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
					obj.transform.localScale = new Vector3(4f * floor.transform.localScale.y + 0.12f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 180);//赋值角度
                }
                else {
                    // This branch and the unrotated branches of cases 2 and 3 write the dirPos
                    // field instead of the parameter. The field therefore keeps the last position
                    // computed here, and Start passes it on in later calls, where it is ignored.
                    dirPos = new Vector3(floor.transform.localPosition.x, floor.transform.localPosition.y - (2.56f * floor.transform.localScale.y), 0);//定义坐标
                    obj.transform.localPosition = dirPos;//跟具上左右变
                    obj.transform.localScale = new Vector3(4f * floor.transform.localScale.x + 0.06f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 180);//赋值角度
                }
                break; 
            case 2:
                if (floor.transform.localEulerAngles.z == 90)
                {
                    // Rotated case 2 is the reverse of the unrotated branch below: the offset uses
                    // scale.y and the width uses scale.x, with a margin of 0.06 here and 0.12
                    // there.
                    _dirpos = new Vector3(floor.transform.localPosition.x - (2.56f * floor.transform.localScale.y), floor.transform.localPosition.y, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    obj.transform.localScale = new Vector3(4f * floor.transform.localScale.x + 0.06f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 90);//赋值角度
                }else{
                    dirPos = new Vector3(floor.transform.localPosition.x - (2.56f * floor.transform.localScale.x), floor.transform.localPosition.y, 0);//定义坐标
                    obj.transform.localPosition = dirPos;//赋值坐标
                    obj.transform.localScale = new Vector3(4f * floor.transform.localScale.y + 0.12f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 90);//赋值角度
                }
                break; 
            case 3:
                if (floor.transform.localEulerAngles.z == 90)
                {
                    // Same pairing as the rotated case 2, but the offset is added, placing the
                    // piece on the opposite side.
                    _dirpos = new Vector3(floor.transform.localPosition.x + (2.56f * floor.transform.localScale.y), floor.transform.localPosition.y, 0);//定义坐标
                    obj.transform.localPosition = _dirpos;//赋值坐标
                    obj.transform.localScale = new Vector3(4f * floor.transform.localScale.x + 0.06f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 270);//赋值角度
                }else{
                    dirPos = new Vector3(floor.transform.localPosition.x + (2.56f * floor.transform.localScale.x), floor.transform.localPosition.y, 0);//定义坐标
                    obj.transform.localPosition = dirPos;//赋值坐标
                    obj.transform.localScale = new Vector3(4f * floor.transform.localScale.y + 0.12f, -2.572761f, 1);//赋值尺寸
					obj.transform.localEulerAngles = new Vector3(0, 0, 270);//赋值角度
                }
                break;
        }
    }
    /// <summary>
    /// Reads LevelManager.instance in Start rather than Awake, by which point every active object's
    /// Awake has run. Creates 4 × floors.Count pieces; for example, 3 floors give 12.
    /// </summary>
    void Start () {
        for(int i = 0;i < LevelManager.instance.floors.Count;i++){
            for (int j = 0; j < 4; j++)
            {
                _whiteside = Instantiate(whiteSide);
                // The tag decides both parent and placement: any tag other than exactly "floor"
                // gets the moving-floor layout.
                if (LevelManager.instance.floors[i].tag == "floor")
                {//正常棋盘粘贴
                    // The parent is set before the placement call so the local values it assigns
                    // are relative to the final parent; parenting afterwards with SetParent's
                    // default keeps world values and would change those local ones.
                    _whiteside.transform.SetParent(this.transform);
                    CreateWhiteSide(j, LevelManager.instance.floors[i], _whiteside, dirPos);
                }else
                {//这个事上下（左右）走的棋盘赋值
                    // Parenting to the floor itself makes the piece follow that floor's movement,
                    // which is why the fixed local offsets work.
                    _whiteside.transform.SetParent(LevelManager.instance.floors[i].transform);//走的就赋值
                    CreateWhiteSideForMovingFloor(j, LevelManager.instance.floors[i], _whiteside, dirPos);
                }
                // Every piece from either branch is added to fadeObjs.
                LevelManager.instance.fadeObjs.Add(_whiteside);//粘贴到进入死亡的动画接触
            }
        }
        
	}
	
	void Update () {
		
	}
}
