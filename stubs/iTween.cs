// Stand-in for iTween: MoveTo moves an object to "position" over "time" seconds of frames, then
// calls the method named "oncomplete" on "oncompletetarget". Easing is linear.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    string oncomplete;
    GameObject target;

    public static Hashtable Hash(params object[] args) {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = (float)args["time"];
        tween.oncomplete = (string)args["oncomplete"];
        tween.target = (GameObject)args["oncompletetarget"] ?? target;
    }

    void Update() {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, time > 0 ? elapsed / time : 1);
        if (elapsed < time) return;
        Destroy(this);
        if (oncomplete == null) return;
        foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToArray())
            Engine.call(m, oncomplete);
    }
}
