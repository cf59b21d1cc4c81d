/*
 * Each physics step, pins the rope to the skeleton's anchor bone and moves the hook's rigidbody
 * onto the node. Both positions are shared through static fields.
 */
using Spine.Unity;
using UnityEngine;

public class Rope : MonoBehaviour
{
    public SkeletonAnimation skAnimation;
    public GameObject rope;
    public GameObject hook;
    public static Vector2 anchor;
    public GameObject node;
    public Rigidbody2D rigidBodyRope;
    public Rigidbody2D rigidBodyHook;
    public static Vector2 hookPos;

    void FixedUpdate()
    {
        translation();
    }

    void translation()
    {        
        getAnchor();
        rope.transform.position = new Vector3(anchor.x, anchor.y, 2);
        // MovePosition takes effect in the physics step, so hookPos is read from the node, which
        // is the target, rather than from the hook.
        rigidBodyHook.MovePosition(node.transform.position);
        hookPos = node.transform.position;
    }

    void getAnchor()
    {
        anchor = new Vector2(skAnimation.skeleton.FindBone("anchor").WorldX , skAnimation.skeleton.FindBone("anchor").WorldY + gameObject.transform.position.y);        
    }
}
