/*
 * Each time the object is enabled, resets its CircleCollider2D radius to the inspector value.
 */
using UnityEngine;

public class RadiusReset : MonoBehaviour {
    CircleCollider2D _circleCollider2D;
    public float radius;
    void OnEnable() {
        // Cached after the first lookup.
        if (_circleCollider2D == null) {
            _circleCollider2D = this.transform.GetComponent<CircleCollider2D>();
        }
        _circleCollider2D.radius = radius;
    }
    // Update is called once per frame
    void Update() {

    }
}
