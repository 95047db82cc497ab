using UnityEngine;

/// <summary>Camera helpers: the portrait camera that frames an actor's head (for the role
/// portrait), in front of its face.</summary>
public static class CameraHelper
{
    private const string PORTRAIT_CAMERA = "PortraitCamera";

    public static Camera CreatePortraitCamera(Actor actor, bool bFollow)
    {
        if (actor == null)
            return null;
        GameObject go = GameObject.Find(PORTRAIT_CAMERA);
        if (go == null)
            go = new GameObject(PORTRAIT_CAMERA);
        Camera cam = go.GetComponent<Camera>();
        if (cam == null)
            cam = go.AddComponent<Camera>();
        Transform head = actor.HeadTransform;
        go.transform.position = head.position + actor.Transform.forward * 1.5f;
        go.transform.rotation = Quaternion.LookRotation(head.position - go.transform.position);
        go.transform.parent = bFollow ? actor.Transform : null;
        return cam;
    }
}
