using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class VELTEREL_Utilities
{
    /// <summary>
    /// Fisher–Yates shuffle done in place. The same list instance is returned.
    /// </summary>
    public static List<T> ShuffleList<T>(List<T> list)
    {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
        return list;
    }

    /// <summary>
    /// Draws count distinct items by a partial shuffle that reorders valuesPool in place.
    /// Returns null if more items are asked for than the pool holds. For example, with 5 items and
    /// count 2, the first pick is from 0..4 and is moved to index 4, then the second is from
    /// 0..3.
    /// </summary>
    public static List<T> GetRandomUniqueValues<T>(int minRange, int count, List<T> valuesPool)
    {
        if (count <= valuesPool.Count)
        {
            List<T> retrievedValues = new List<T>();

            int upperBound = valuesPool.Count - 1;

            //swap method to avoid duplications
            for (int i = 0; i < count; i++)
            {
                // The int Range upper bound is exclusive, hence the +1.
                int randInt = UnityEngine.Random.Range(minRange, upperBound + 1);

                T tempVal = valuesPool[randInt];

                retrievedValues.Add(tempVal);

                // Moving the pick past upperBound keeps it from being drawn again.
                valuesPool[randInt] = valuesPool[upperBound];
                valuesPool[upperBound] = tempVal;

                upperBound--;
            }

            return retrievedValues;
        }

        return null;
    }

    /// <summary>
    /// GetComponentInParent also checks obj itself. A root object returns null even when it has a
    /// Canvas.
    /// </summary>
    public static Canvas GetParentCanvas(GameObject obj)
    {
        if (obj.transform.parent != null)
        {
            if (obj.GetComponentInParent<Canvas>() != null)
                return obj.GetComponentInParent<Canvas>();
            else
                return GetParentCanvas(obj.transform.parent.gameObject);
        }
        else
            return null;
    }

    public static void LookAt2D(GameObject obj, GameObject target, float inTime, Action completeCallback)
    {
        Vector2 dir = (target.transform.position - obj.transform.position).normalized;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		angle -= 90; //needed to wait facing right instead of the sprites default up rotation
		Vector3 angleVec = new Vector3(0, 0, angle);
		LeanTween.rotate(obj, angleVec, inTime).setOnComplete(completeCallback);
	}

	public static List<VELTEREL_Point> GetPointsOnACircle(int numberOfPoints, float radius)
    {
        List<VELTEREL_Point> points = new List<VELTEREL_Point>();

        //unity's cos and sin functions take in radians
        float angleStep = (Mathf.PI * 2f) / numberOfPoints;

		for (int i = 0; i < numberOfPoints; i++)
        {
			VELTEREL_Point point = new VELTEREL_Point();

			point.x = radius * Mathf.Cos(angleStep * i);
			point.y = radius * Mathf.Sin(angleStep * i);

            points.Add(point);
        }

        return points;
    }

	public static bool GetChance(int chance)
	{
		//generate random number
		int randVal = UnityEngine.Random.Range(1, 101);
		
		if(randVal <= chance)
		{
			return true;
		}

		return false;
	}

	public static Vector2 GetScaledScreenPos(Vector2 pos, CanvasScaler scaler)
	{
		float offsetDueToXScale = 1;
		float offsetDueToYScale = 1;

		// Both axes are scaled when either size differs. For example, a 1080-wide reference on
		// a 540-wide screen doubles x.
		if (scaler.referenceResolution.x != Screen.width || scaler.referenceResolution.y != Screen.height)
		{
			offsetDueToXScale = scaler.referenceResolution.x / (float)Screen.width;
			offsetDueToYScale = scaler.referenceResolution.y / (float)Screen.height;
		}
            
		return new Vector2(pos.x * offsetDueToXScale, pos.y*offsetDueToYScale);
    }

	public static Vector2 GetScreenPosForObject(GameObject target)
	{
		Vector2 screenPos;

		Canvas canvas = GetParentCanvas(target);

		if (canvas != null)
		{
			// Overlay canvases need a null camera for WorldToScreenPoint.
			if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
				screenPos = RectTransformUtility.WorldToScreenPoint(null, target.transform.position);
			else
				screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, target.transform.position);
		}
		else
			screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, target.transform.position);

		return screenPos;
	}
}

public class VELTEREL_Point
{
    public float x;
    public float y;
}
