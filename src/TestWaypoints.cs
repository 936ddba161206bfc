/*
 * Drives a GtaStyleCarController along the ordered Points. Start picks the nearest point to set
 * the Prev/Cur segment. Each Update moves that segment forward or back by comparing distances,
 * then steers toward Cur and lowers the gas in turns.
 */
using UnityEngine;

public class TestWaypoints : MonoBehaviour
{
    public Transform[] Points;
    public Transform Prev;
    public Transform Cur;
    public Transform Next;

    private int curP, prevP, nextP;

    GtaStyleCarController car;
    // Use this for initialization
    void Start()
    {
        car = GetComponent<GtaStyleCarController>();
        // Squared distances rank points the same as real distances and avoid a square root.
        float nearestDistance = float.MaxValue;
        int nearest = 0;
        for (int i = 0; i < Points.Length; i++)
        {
            if ((Points[i].position - this.transform.position).sqrMagnitude < nearestDistance)
            {
                nearestDistance = (Points[i].position - this.transform.position).sqrMagnitude;
                nearest = i;
            }
        }
        // If the nearest point is the last one, step back so Cur (nearest + 1) stays in range.
        if (nearest + 1 == Points.Length) nearest--;
        prevP = nearest;
        curP = nearest + 1;
        Cur = Points[curP];
        Prev = Points[prevP];
    }
    float GetTargetPoint3()
    {
        var direction = Cur.position - this.transform.position;
        float s = direction.magnitude;
        // A car sitting on Cur has no direction; zero steering avoids dividing by zero.
        if (s == 0 || s < 0.001f) return 0;
        // A single reciprocal is computed here and then used to scale all three components.
        s = 1f / s;
        direction = this.transform.InverseTransformDirection(direction);
        Debug.DrawLine(this.transform.position, this.transform.position + direction * 10, Color.cyan);
        // This is now the normalized direction.         
        direction.x *= s;
        direction.y *= s;
        direction.z *= s;
        // The local x of the unit vector runs from -1 to 1, with a positive value when Cur lies to
        // the car's right.
        return direction.x;
    }
    // Update is called once per frame
    void Update()
    {
        Debug.DrawLine(this.Prev.position, this.Cur.position, Color.blue);
        Debug.DrawLine(this.transform.position, this.Cur.position, Color.red);

        // All three values are squared distances, so p1 is the squared length of the Prev–Cur
        // segment.
        float p1 = (this.Prev.position - this.Cur.position).sqrMagnitude;
        float d2 = (this.transform.position - this.Cur.position).sqrMagnitude;
        float d1 = (this.transform.position - this.Prev.position).sqrMagnitude;
        // The segment advances once the car is farther from Prev than the segment is long and
        // within 2 units of Cur (squared distance under 4).
        if (d1 > p1 && d2 < 4f)
        {
            // At the last point the segment stays put.
            if (curP + 1 != Points.Length)
            {
                prevP = curP;
                curP++;
                Cur = Points[curP];
                Prev = Points[prevP];
            }
        }else if (d1 < p1 && d2 > p1)
        {
            // The segment steps back when the car is nearer Prev than the segment length but
            // farther from Cur than that length; at index 0 it stays.
            if (prevP - 1 != -1)
            {
                curP = prevP;
                prevP--;
                Cur = Points[curP];
                Prev = Points[prevP];
            }
        }
        car.steerInput = GetTargetPoint3();
        if (car.steerInput < -1) car.steerInput = -1;
        else if (car.steerInput > 1) car.steerInput = 1;
        // Gas falls linearly with the size of the steering: a steer of 0 gives 1, a steer of 0.8
        // gives 1 - 0.2 = 0.8, and the least is 0.75 at full lock.
        car.gasInput = 1 - 0.25f * (car.steerInput < 0 ? -car.steerInput : car.steerInput);
    }
}
