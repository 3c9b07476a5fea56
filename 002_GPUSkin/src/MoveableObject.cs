/*
 * Moves an actor's transform over the player loop (Update, Time.deltaTime); Lua drives it through
 * MoveableObjectWrap. MoveTo walks at a speed (units per second) to a point and calls the move callback
 * with Arrived, or with Stopped when a blocked grid cell is in the way (unless isWalkFree). RotateTo
 * turns the actor round Y to face a point at a speed (degrees per second; 0 turns at once) and calls the
 * rotate callback with Arrived. Jumps follow gravity (times SetGravityMultiplier), their horizontal
 * speed fades with SetDrag, and the landing callback given to Jump/SimpleJump/JumpFormAir (a Lua
 * function or an Action) runs on landing. On the ground the actor keeps the height of the Walkable
 * layer below it (and of buildings, the Default layer, with checkBuilding) unless SetIsKeepGroundH(false)
 * or IsFly; on a water cell with CheckWater it floats at WaterHeight and the enter-water callback hears
 * each change. The static GridFindWay and logic map turn world x/z into grid cells. The transform sits
 * at the actor's position plus the offset (SetOffset). Callbacks run after the frame's move is applied.
 */
using System;
using LuaInterface;
using UnityEngine;

public class MoveableObject : MonoBehaviour
{
    public const int Stopped = 0;
    public const int Arrived = 1;
    private const float Gravity = 9.8f;
    private const float JumpSpeed = 8f;
    private const float RayHeight = 500f;

    private static GridFindWay gridFindWay;
    private static float cellWidth = 1f;
    private static float cellHeight = 1f;

    public bool isWalkFree;
    public bool enableQingGong;
    public bool checkBuilding;
    public float JumpHorizonSpeed = 5f;
    public bool IsFly;
    public bool CheckWater;
    public float WaterHeight;
    public bool IsOnGround { get; private set; } = true;

    private Action<int> moveCallback;
    private Action<int> rotateCallback;
    private Action<bool> enterWaterCallback;
    private object landCallback;
    private Action pending;
    private Vector3 offset;
    private Vector3 moveTarget;
    private Vector3 velocity;
    private Vector3 jumpTarget;
    private Vector3 qingGongTarget;
    private float moveSpeed;
    private float rotateTargetY;
    private float rotateSpeed;
    private float jumpLandY;
    private float gravityMultiplier = 1f;
    private float drag;
    private bool moving;
    private bool rotating;
    private bool hasJumpTarget;
    private bool qingGong;
    private bool inWater;
    private bool keepGroundH = true;

    public static void SetGridFindWay(GridFindWay findWay)
    {
        gridFindWay = findWay;
    }

    // The scene spans mapWidth x mapHeight world units on x/z from the origin, split into logicWidth x logicHeight cells.
    public static void SetLogicMap(int mapWidth, int mapHeight, int logicWidth, int logicHeight)
    {
        cellWidth = logicWidth > 0 ? (float)mapWidth / logicWidth : 1f;
        cellHeight = logicHeight > 0 ? (float)mapHeight / logicHeight : 1f;
    }

    private static int CellX(Vector3 p)
    {
        return Mathf.FloorToInt(p.x / cellWidth);
    }

    private static int CellY(Vector3 p)
    {
        return Mathf.FloorToInt(p.z / cellHeight);
    }

    private bool Blocked(Vector3 p)
    {
        return !isWalkFree && gridFindWay != null && gridFindWay.IsBlock(CellX(p), CellY(p));
    }

    private Vector3 Position
    {
        get { return transform.position - offset; }
    }

    public void Reset()
    {
        transform.position = Position;
        offset = velocity = Vector3.zero;
        moving = rotating = hasJumpTarget = qingGong = inWater = IsFly = false;
        IsOnGround = keepGroundH = true;
        gravityMultiplier = 1f;
        drag = 0f;
        moveCallback = rotateCallback = null;
        enterWaterCallback = null;
        landCallback = null;
    }

    public void SetRotateCallback(Action<int> callback)
    {
        rotateCallback = callback;
    }

    public void SetMoveCallback(Action<int> callback)
    {
        moveCallback = callback;
    }

    public void SetEnterWaterCallBack(Action<bool> callback)
    {
        enterWaterCallback = callback;
    }

    public void SetOffset(Vector3 value)
    {
        transform.position = Position + value;
        offset = value;
    }

    public float GetOffsetY()
    {
        return offset.y;
    }

    public Vector3 GetOffset()
    {
        return offset;
    }

    public void SetPosition(Vector3 value)
    {
        transform.position = value + offset;
    }

    public void SetPosition(float x, float y, float z)
    {
        SetPosition(new Vector3(x, y, z));
    }

    public void SetRotation(Quaternion value)
    {
        rotating = false;
        transform.rotation = value;
    }

    public void SetRotation(float x, float y, float z)
    {
        SetRotation(Quaternion.Euler(x, y, z));
    }

    public void RotateTo(Vector3 target, float speed)
    {
        var d = target - Position;
        if (d.x == 0f && d.z == 0f) return;
        rotateTargetY = MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg;
        rotateSpeed = speed;
        rotating = true;
    }

    public void RotateTo(float x, float y, float z, float speed)
    {
        RotateTo(new Vector3(x, y, z), speed);
    }

    public void StopRotate()
    {
        rotating = false;
    }

    public void MoveTo(Vector3 target, float speed)
    {
        moveTarget = target;
        moveSpeed = speed;
        moving = true;
    }

    public void MoveTo(float x, float y, float z, float speed)
    {
        MoveTo(new Vector3(x, y, z), speed);
    }

    public void StopMove()
    {
        moving = false;
    }

    // The height of the ground (the layers in layerMask) under a point, or the point's own height when none is there.
    public float Height(int layerMask)
    {
        return Height(layerMask, Position);
    }

    public float Height(int layerMask, Vector3 position)
    {
        return TryGround(layerMask, position, out float h) ? h : position.y;
    }

    private static bool TryGround(int layerMask, Vector3 p, out float height)
    {
        bool hit = Physics.Raycast(new Ray(new Vector3(p.x, p.y + RayHeight, p.z), Vector3.down), out RaycastHit info, RayHeight * 2f, layerMask);
        height = hit ? info.point.y : p.y;
        return hit;
    }

    private bool TryGround(Vector3 p, out float height)
    {
        bool hit = TryGround(1 << GameLayers.Walkable | (checkBuilding ? 1 << GameLayers.Default : 0), p, out height);
        if (inWater && (!hit || height < WaterHeight))
        {
            height = WaterHeight;
            hit = true;
        }
        return hit;
    }

    public void Jump(object onLand)
    {
        if (!IsOnGround) return;
        var dir = moving ? new Vector3(moveTarget.x - Position.x, 0f, moveTarget.z - Position.z).normalized : Vector3.zero;
        StartJump(JumpSpeed, dir * JumpHorizonSpeed, onLand, Position.y);
    }

    // Jumps in an arc that comes down on target after it is crossed at JumpHorizonSpeed; faceTarget also turns to it at once.
    public void SimpleJump(object onLand, Vector3 target, bool faceTarget = false)
    {
        var p = Position;
        var flat = new Vector3(target.x - p.x, 0f, target.z - p.z);
        float g = Gravity * gravityMultiplier;
        float t = flat.magnitude > 0f && JumpHorizonSpeed > 0f ? flat.magnitude / JumpHorizonSpeed : 2f * JumpSpeed / g;
        StartJump((target.y - p.y) / t + g * t / 2f, flat / t, onLand, target.y);
        hasJumpTarget = true;
        jumpTarget = target;
        if (faceTarget)
        {
            RotateTo(target, 0f);
            StepRotate(0f);
        }
    }

    // Starts a new jump from where the actor is, in the air too, heading for target at horizonSpeed.
    public void JumpFormAir(float upSpeed, Vector3 target, object onLand)
    {
        JumpFormAir(upSpeed, target, onLand, JumpHorizonSpeed);
    }

    public void JumpFormAir(float upSpeed, Vector3 target, object onLand, float horizonSpeed)
    {
        var p = Position;
        StartJump(upSpeed, new Vector3(target.x - p.x, 0f, target.z - p.z).normalized * horizonSpeed, onLand, target.y);
        hasJumpTarget = true;
        jumpTarget = target;
    }

    private void StartJump(float upSpeed, Vector3 horizontal, object onLand, float landY)
    {
        moving = false;
        hasJumpTarget = false;
        IsOnGround = false;
        velocity = new Vector3(horizontal.x, upSpeed, horizontal.z);
        landCallback = onLand;
        jumpLandY = landY;
    }

    // Steers the jump in the air: (x, z) is the new horizontal direction, zero stops the drift.
    public void AdjustMoveMent(float x, float z)
    {
        if (IsOnGround) return;
        var h = new Vector3(x, 0f, z).normalized * JumpHorizonSpeed;
        velocity = new Vector3(h.x, velocity.y, h.z);
        hasJumpTarget = qingGong = false;
    }

    public void SetQingGongTarget(Vector3 target)
    {
        if (!enableQingGong) return;
        qingGong = true;
        qingGongTarget = target;
    }

    public void StopQinggong()
    {
        qingGong = false;
        velocity = new Vector3(0f, velocity.y, 0f);
    }

    public void ForceLanding()
    {
        if (IsOnGround) return;
        var p = Position;
        p.y = TryGround(p, out float h) ? h : jumpLandY;
        transform.position = p + offset;
        Land();
        Flush();
    }

    public void SetGravityMultiplier(float value)
    {
        gravityMultiplier = value;
    }

    public void SetDrag(float value)
    {
        drag = value;
    }

    public void SetIsKeepGroundH(bool value)
    {
        keepGroundH = value;
    }

    private void Land()
    {
        IsOnGround = true;
        velocity = Vector3.zero;
        hasJumpTarget = qingGong = false;
        var cb = landCallback;
        landCallback = null;
        if (cb is LuaFunction f) pending += () => f.Call();
        else if (cb is Action a) pending += a;
    }

    private void Flush()
    {
        var p = pending;
        pending = null;
        p?.Invoke();
    }

    private void Update()
    {
        float dt = Time.deltaTime;
        var p = Position;
        if (rotating) StepRotate(dt);
        if (!IsOnGround) p = StepJump(p, dt);
        else if (moving) p = StepMove(p, dt);
        bool water = CheckWater && gridFindWay != null && gridFindWay.IsWaterWay(CellX(p), CellY(p));
        if (water != inWater)
        {
            inWater = water;
            var cb = enterWaterCallback;
            pending += () => cb?.Invoke(water);
        }
        if (IsOnGround && !IsFly && keepGroundH && TryGround(p, out float h)) p.y = h;
        transform.position = p + offset;
        Flush();
    }

    private void StepRotate(float dt)
    {
        float y = transform.eulerAngles.y;
        float delta = ((rotateTargetY - y) % 360f + 540f) % 360f - 180f;
        float step = rotateSpeed * dt;
        bool done = rotateSpeed <= 0f || Mathf.Abs(delta) <= step;
        transform.rotation = Quaternion.Euler(0f, done ? rotateTargetY : y + MathF.Sign(delta) * step, 0f);
        if (!done) return;
        rotating = false;
        var cb = rotateCallback;
        pending += () => cb?.Invoke(Arrived);
    }

    private Vector3 StepMove(Vector3 p, float dt)
    {
        var d = new Vector3(moveTarget.x - p.x, IsFly ? moveTarget.y - p.y : 0f, moveTarget.z - p.z);
        float dist = d.magnitude;
        float step = moveSpeed * dt;
        bool arrived = step >= dist;
        var next = arrived ? new Vector3(moveTarget.x, IsFly ? moveTarget.y : p.y, moveTarget.z) : p + d / dist * step;
        bool blocked = Blocked(next);
        if (!arrived && !blocked) return next;
        moving = false;
        var cb = moveCallback;
        pending += () => cb?.Invoke(blocked ? Stopped : Arrived);
        return blocked ? p : next;
    }

    private Vector3 StepJump(Vector3 p, float dt)
    {
        if (qingGong)
        {
            var toTarget = new Vector3(qingGongTarget.x - p.x, 0f, qingGongTarget.z - p.z);
            var h = toTarget.normalized * JumpHorizonSpeed;
            velocity = new Vector3(h.x, velocity.y, h.z);
            jumpLandY = qingGongTarget.y;
        }
        float keep = Mathf.Max(0f, 1f - drag * dt);
        float fall = Gravity * gravityMultiplier * dt;
        velocity = new Vector3(velocity.x * keep, velocity.y - fall, velocity.z * keep);
        var next = p + new Vector3(velocity.x, velocity.y + fall / 2f, velocity.z) * dt;
        var left = new Vector3(jumpTarget.x - p.x, 0f, jumpTarget.z - p.z);
        if (hasJumpTarget && new Vector3(velocity.x, 0f, velocity.z).magnitude * dt >= left.magnitude)
        {
            next = new Vector3(jumpTarget.x, next.y, jumpTarget.z);
            velocity = new Vector3(0f, velocity.y, 0f);
        }
        if (Blocked(next))
        {
            next = new Vector3(p.x, next.y, p.z);
            velocity = new Vector3(0f, velocity.y, 0f);
        }
        float ground = TryGround(next, out float g) ? g : jumpLandY;
        if (velocity.y <= 0f && next.y <= ground)
        {
            next.y = ground;
            Land();
        }
        return next;
    }
}
