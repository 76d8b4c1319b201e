/*
 * Times the logo screen in shared statics, starts the logo_back fade-out one second before
 * end_time, then loads the main scene once end_time passes; Start resets the statics before Update
 * counts.
 */
using UnityEngine;

[System.Serializable]
public class LogoSceneCode : MonoBehaviour {

    [System.NonSerialized]
    public const float ANDROID_END_TIME = 2.25f;

    [System.NonSerialized]
    public const float IOS_END_TIME = 10;

    [System.NonSerialized]
    public const float EDITOR_END_TIME = 2.25f;

    [System.NonSerialized]
    public static float time;

    [System.NonSerialized]
    public static float end_time;

    [System.NonSerialized]
    public static bool fade;

    public virtual void  Start () {
        // Statics outlive the scene, so time and fade must reset here.
        time = 0;
        fade = false;
        // With 2.25 seconds, the fade begins once time exceeds 1.25.
        end_time = ANDROID_END_TIME;
    }

    public virtual void  Update () {
        time += Time.deltaTime * 1;
        // The fade flag makes the animation start on one frame only.
        if (!fade && time > end_time - 1.0f) {
            fade = true;
            Animation anim;
            anim = ((Animation)(object)GameObject.Find ("logo_back").gameObject.GetComponent (typeof (Animation)));
            // Rewinding and setting normal speed plays the clip from its start.
            anim ["logo_fade_out"].speed = 1;
            anim ["logo_fade_out"].time = 0;
            anim.Play ("logo_fade_out");
        }
        if (time > end_time) {
            Application.LoadLevel ("main");
        }
    }
}
