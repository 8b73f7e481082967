/*
 * Turns a body asset's three stat ratios into the parent RacingBody's driving parameters when the
 * body awakens. Speed, acceleration and steering are the shared defaults scaled by one plus the
 * ratio; the other values copy the defaults directly. DefaultValues.RacingBody supplies those base
 * numbers, including the gear pass speeds.
 */
using UnityEngine;

public class AssetBody : AssetBaseM {
    public float speed = 0.5f;
    public float acceleration = 0.5f;
    public float steerSpeed = 0.5f;

    private void Awake() {
        Set ();
    }

    private void Set() {
        RacingBody racingCar = GetComponentInParent<RacingBody> ();
        racingCar.minSpeed = DefaultValues.RacingBody.minSpeed;
        // Example: the default ratio 0.5 gives maxSpeed 50 × 1.5 = 75.
        racingCar.maxSpeed = DefaultValues.RacingBody.maxSpeed * (1f + speed);
        racingCar.acceleration = DefaultValues.RacingBody.acceleration * (1f + acceleration);
        racingCar.steerSpeed = DefaultValues.RacingBody.steerSpeed * (1f + steerSpeed);
        racingCar.breakForce = DefaultValues.RacingBody.breakForce;
        racingCar.gearPassTime = DefaultValues.RacingBody.gearPassTime;
        // The array is assigned by reference, so every body shares the one static gear array.
        racingCar.gearPassSpeeds = DefaultValues.RacingBody.gearPassSpeeds;
    }
}

namespace DefaultValues {
    public static class RacingBody {
        public static float minSpeed = 12.5f;
        public static float maxSpeed = 50;
        public static float acceleration = 0.2f;
        public static float steerSpeed = 10;
        public static float breakForce = 1.5f;
        public static float gearPassTime = 0.4f;
        public static float[] gearPassSpeeds = new float[12]{
            0, 25, 37.5f, 51, 65, 75, 85, 100, 125, 150, 175, 200
        };
    }
}
