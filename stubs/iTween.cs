// Stand-in for the iTween asset-store component: MoveTo along a path, written from the game's calls.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine }

    Vector3[] path;
    float length, duration, elapsed;
    EaseType ease;
    bool orient;
    string oncomplete;

    // Moves the object along the path's straight legs at "speed" units a second; a new MoveTo on the
    // same object replaces the one running.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (!tween) tween = target.AddComponent<iTween>();
        tween.path = (Vector3[])((Vector3[])args["path"]).Clone();
        tween.length = 0;
        for (int i = 1; i < tween.path.Length; i++) tween.length += Vector3.Distance(tween.path[i - 1], tween.path[i]);
        tween.duration = tween.length / (float)args["speed"];
        // No easeType means linear here; iTween's own default ease is easeOutExpo.
        tween.ease = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
        tween.orient = args.ContainsKey("orienttopath") && (bool)args["orienttopath"];
        tween.oncomplete = args["oncomplete"] as string;
        tween.elapsed = 0;
    }

    void Update()
    {
        if (path == null) return;
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Min(elapsed / duration, 1) : 1;
        float along = (ease == EaseType.easeInSine ? 1 - Mathf.Cos(t * Mathf.PI / 2) : t) * length;
        Vector3 p = path[path.Length - 1];
        for (int i = 1; i < path.Length; i++)
        {
            float leg = Vector3.Distance(path[i - 1], path[i]);
            if (along <= leg && leg > 0) { p = path[i - 1] + (path[i] - path[i - 1]) * (along / leg); break; }
            along -= leg;
        }
        Vector3 d = p - transform.position;
        // Orientation here is a turn about z only, while iTween's orienttopath looks along the
        // path in 3D.
        if (orient && d.magnitude > 0) transform.rotation = Quaternion.Euler(0, 0, (float)(System.Math.Atan2(d.y, d.x) * 180 / System.Math.PI));
        transform.position = p;
        if (t < 1) return;
        path = null;
        if (oncomplete != null) SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
    }
}
