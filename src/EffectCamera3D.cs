using UnityEngine;

/// <summary>
/// The camera rig ("EffCamObj") that films a hero's big skill: a skill copies the model's camera
/// pose onto it and plays the skill's camera clip. baseObj/childObj/effectObj are the caster and
/// its effect while it films; ShowCam is its own camera, MainCamera the battle camera it stands
/// in for. isShowSkill marks a hero-screen showing, isArenaSkill an arena skill that pauses the
/// arena replay. When the clip has finished it ends the shot: flags cleared, mirrored roots
/// restored, its camera off.
/// </summary>
public class EffectCamera3D : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject ShowCam;
    public GameObject baseObj;
    public GameObject childObj;
    public GameObject effectObj;
    public bool isShowSkill;
    public bool isArenaSkill;

    internal void Update()
    {
        if (baseObj == null && !isArenaSkill)
        {
            return;
        }
        var ani = GetComponent<Animation>();
        if (ani != null && ani.isPlaying)
        {
            return;
        }
        EndShot();
    }

    private void EndShot()
    {
        if (childObj != null)
        {
            childObj.transform.root.localScale = Vector3.one;
        }
        if (effectObj != null)
        {
            effectObj.transform.root.localScale = Vector3.one;
        }
        baseObj = null;
        childObj = null;
        effectObj = null;
        isShowSkill = false;
        isArenaSkill = false;
        if (ShowCam != null)
        {
            var cam = ShowCam.GetComponent<Camera>();
            if (cam != null)
            {
                cam.enabled = false;
            }
        }
    }
}
