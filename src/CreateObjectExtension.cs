using UnityEngine;

public static class CreateObjectExtension
{
    /// <summary>
    /// Adds an empty child named _name under the animator's bone, at localPos from it. Nothing is
    /// created for a null name or when the rig has no such bone.
    /// </summary>
    public static void SetObjectOnBone(this Animator anim, string _name, HumanBodyBones bone, Vector3 localPos = default(Vector3), bool ignoreDublicate = true)
    {
        if(_name == null) {
            return;
        }
        var b = anim.GetBoneTransform(bone);
        if(b == null) {
            return;
        }
        // With ignoreDublicate true, a child is added even if one with that name exists. Only
        // false checks first.
        if(ignoreDublicate || b.FindTF(_name) == null) {
            CreateObject(b, _name, localPos);
        }
    }
    
    public static void CreateObject(Transform parent, string _name, Vector3 localPos = default(Vector3))
    {
        var go = new GameObject(_name);
        var tf = go.transform;
        tf.SetParent(parent);
        tf.localPosition = localPos;
    }
}
