/*
 * Makes a police car chase the player: it glides to a point beside and just ahead of the player,
 * and once it reaches it, stops following and keeps easing toward a point further ahead while
 * facing it. init must supply the start point before the first FixedUpdate, and OnEnable re-arms
 * following.
 */
using UnityEngine;

public class CarPolice : AI {
    private float speed;

    private float maxSpeed;

    private Transform playerTransform;

    private LineCarControl carController;

    private Transform cachedTransform;

    private Transform startPoint;

    public bool follow;

    public Vector3 distance;

    public void init(Transform start) {
        startPoint = start;
    }

    private void Awake() {
        carController = GameMgr.Instance.lineCarControl;
        // MaxSpeed is km/h; dividing by 3.6 gives units per second, so 180 km/h gives 50 and a
        // chase speed of 47.5.
        maxSpeed = (speed = (carController.MaxSpeed / 3.6f) * 0.95f);
        playerTransform = carController.transform;
        cachedTransform = transform;
    }

    private void OnEnable() {
        follow = true;
    }

    private void FixedUpdate() {
        Vector3 position = playerTransform.position;
        position.z += 8f;
        distance = position - cachedTransform.position;
        if (distance.z > 0f && follow) {
            // Takes the player's side nearer the start point, 4 units off.
            if (playerTransform.position.x - startPoint.position.x > 0f) {
                position.x = playerTransform.position.x - 4f;
            } else {
                position.x = playerTransform.position.x + 4f;
            }
            position.z++;
            // Dividing by distance.z makes each step close about speed * deltaTime of the gap.
            cachedTransform.position = Vector3.Lerp(cachedTransform.position, position, speed * Time.deltaTime / distance.z);
            cachedTransform.localEulerAngles = Vector3.zero;
        } else {
            follow = false;
            position.z = playerTransform.position.z + 10f;
            cachedTransform.position = Vector3.Lerp(cachedTransform.position, position, carController.CurrentSpeed / 3.6f * Time.deltaTime / (distance.z + 2f));
            cachedTransform.LookAt(position);
        }
    }

    private void MoveVertical() {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
