/*
 * Produces a horizontal wind vector that drifts over time. Start builds one Bezier-smoothed stream
 * of random 2D directions and five Random1D streams of offsets for magnitude and angle; each read
 * of windDirection advances all six streams once and combines their current values. Start must run
 * before the first read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WindParameters
{
    /// <summary>
    /// Seconds per Bezier segment of the base direction; larger values change the direction more
    /// slowly.
    /// </summary>
    public float rateOfChange;
    /// <summary>
    /// Each speed field is seconds per curve segment and each magnitude field is a bound: an angle
    /// magnitude of 20 lets that offset range from -20 to 20 degrees.
    /// </summary>
    public float primaryAngleDeviationSpeed;
    public float primaryAngleDeviationMagnitude;
    public float secondaryAngleDeviationSpeed;
    public float secondaryAngleDeviationMagnitude;
    public float tertiaryAngleDeviationSpeed;
    public float tertiaryAngleDeviationMagnitude;
    public float primaryMagnitudeDeviationSpeed;
    public float primaryMagnitudeDeviationMagnitude;
    public float secondaryMagnitudeDeviationSpeed;
    public float secondaryMagnitudeDeviationMagnitude;
}

public class Wind : MonoBehaviour
{
    public float magnitudeMultiplier;
    public WindParameters parameters;

    private IEnumerator<float> primaryAngleDeviation, secondaryAngleDeviation, tertiaryAngleDeviation, primaryMagnitudeDeviation, secondaryMagnitudeDeviation;
    private IEnumerator<Vector2> WindDirectionGenerator;

    public Vector3 windDirection
    {
        get
        {
            //step generators
            WindDirectionGenerator.MoveNext();
            primaryAngleDeviation.MoveNext();
            secondaryAngleDeviation.MoveNext();
            tertiaryAngleDeviation.MoveNext();
            primaryMagnitudeDeviation.MoveNext();
            secondaryMagnitudeDeviation.MoveNext();

            // Each magnitude offset d is added to the length: a vector of length 0.5 with d = 0.1
            // is scaled by 1 + 0.2 to length 0.6.
            Vector2 initialWindDirection = WindDirectionGenerator.Current;

            //adding change over time to magnitude
            initialWindDirection *= 1 + primaryMagnitudeDeviation.Current / initialWindDirection.magnitude;
            initialWindDirection *= 1 + secondaryMagnitudeDeviation.Current / initialWindDirection.magnitude;

            //adding change over time to angle
            float angle = Mathf.Atan2(initialWindDirection.x, initialWindDirection.y) * Mathf.Rad2Deg;
            // Angles are in degrees, so the Random1D offsets add directly.
            angle += primaryAngleDeviation.Current;
            angle += secondaryAngleDeviation.Current;
            angle += tertiaryAngleDeviation.Current;

            //converting from polar coords to cartesian coords
            float magnitude = initialWindDirection.magnitude;
            initialWindDirection.x = magnitude * Mathf.Cos(angle * Mathf.Deg2Rad);
            initialWindDirection.y = magnitude * Mathf.Sin(angle * Mathf.Deg2Rad);

            // The wind lies in the horizontal plane; magnitudeMultiplier scales the final length.
            return magnitudeMultiplier * new Vector3(initialWindDirection.x, 0, initialWindDirection.y);
        }
    }

    private void Start()
    {
        //instantiate ienumerators
        WindDirectionGenerator = Lib.BezierInterpolation(() => UnityEngine.Random.insideUnitCircle, parameters.rateOfChange);
        primaryAngleDeviation = Lib.Random1D(-parameters.primaryAngleDeviationMagnitude, parameters.primaryAngleDeviationMagnitude, parameters.primaryAngleDeviationSpeed);
        secondaryAngleDeviation = Lib.Random1D(-parameters.secondaryAngleDeviationMagnitude, parameters.secondaryAngleDeviationMagnitude, parameters.secondaryAngleDeviationSpeed);
        tertiaryAngleDeviation = Lib.Random1D(-parameters.tertiaryAngleDeviationMagnitude, parameters.tertiaryAngleDeviationMagnitude, parameters.tertiaryAngleDeviationSpeed);
        primaryMagnitudeDeviation = Lib.Random1D(-parameters.primaryMagnitudeDeviationMagnitude, parameters.primaryMagnitudeDeviationMagnitude, parameters.primaryMagnitudeDeviationSpeed);
        secondaryMagnitudeDeviation = Lib.Random1D(-parameters.secondaryMagnitudeDeviationMagnitude, parameters.secondaryMagnitudeDeviationMagnitude, parameters.secondaryMagnitudeDeviationSpeed);
    }
}
