// Stand-in for the vehicle package's CarController, written from its callers: a car on a heading that
// speeds up, brakes, reverses and coasts, with gears and revs from its share of top speed.
using System;
using UnityEngine;

public class CarController : MonoBehaviour
{
    public float topSpeed = 50, reverseSpeed = 2.5f, power = 8, brakePower = 15, drag = 2, turnRate = 60;
    public float CurrentSpeed { get; private set; }
    public int GearNum { get; private set; }
    public int NumGears => 5;
    public float RevsFactor { get; private set; }
    public float AccelInput { get; private set; }

    public void Move(float steer, float accel)
    {
        float dt = Time.deltaTime, speed = CurrentSpeed;
        AccelInput = Mathf.Clamp(accel, 0, 1);
        if (accel > 0) speed = Math.Min(speed + accel * power * dt, topSpeed);
        else if (accel < 0 && speed > 0) speed = Math.Max(speed + accel * brakePower * dt, 0);
        else if (accel < 0) speed = Math.Max(speed + accel * power * dt, -reverseSpeed);
        else speed = Math.Sign(speed) * Math.Max(Math.Abs(speed) - drag * dt, 0);
        CurrentSpeed = speed;
        var angles = transform.eulerAngles;
        transform.eulerAngles = new Vector3(angles.x, angles.y + steer * turnRate * dt * Mathf.Clamp(speed / 10, -1, 1), angles.z);
        transform.position = transform.position + transform.rotation * Vector3.forward * (speed * dt);
        float share = Math.Abs(speed) / topSpeed * NumGears;
        GearNum = Math.Min((int)share, NumGears - 1);
        RevsFactor = share - GearNum;
    }
}
