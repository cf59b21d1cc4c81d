/*
 * Each frame, pins the menu rod's rope to the skeleton's anchor bone and the hook to the end node.
 * Both positions are published in static fields.
 */
using Spine.Unity;
using UnityEngine;

public class MainMenuFRod : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
   
    public GameObject hook;
    public GameObject rope;
    public GameObject endNode;
    public static Vector2 anchorPosition;
    public static Vector2 hookPosition;

    void Update()
    {
        waiting();
    }

    void setHookPosition()
    {
        getAnchor();
        rope.transform.position = new Vector3(anchorPosition.x, anchorPosition.y, -1);
        hook.transform.position = endNode.transform.position;
        hookPosition = hook.transform.position;
    }

    void getAnchor()
    {
        // Converts the bone's skeleton-space coordinates to world space by scaling and then
        // offsetting, without rotation. For example, WorldX 2 with scale 0.5 and position x 3
        // gives 4.
        anchorPosition = new Vector2(skeletonAnimation.skeleton.FindBone("anchor").WorldX * gameObject.transform.localScale.x + gameObject.transform.position.x,
                                     skeletonAnimation.skeleton.FindBone("anchor").WorldY * gameObject.transform.localScale.y + gameObject.transform.position.y);
    }

    void waiting()
    {
        setHookPosition();
    }
}
