using UnityEngine;

/// <summary>
/// Cumulative XP for level l is 25 times the sum of squares 1..l. GetLevelForXP inverts this with
/// Cardano's formula for a·l³ + b·l² + c·l + d = 0.
/// </summary>
public class XPLevelHelper
{
    //Constant values for calculation
    const float a = 1f / 3f;
    const float b = 1f / 2f;
    const float c = 1f / 6f;
    const int xpConst = 25;

    //Constant value for deriving quadratic equation
    const float f = -0.69444f;

    //Declare variables
    static float d;
    static float g;
    static float h;
    static float r;
    static float s;
    static float t;
    static float u;

    public static int GetLevelForXP(int XP)
    {
        // Below the first level's XP the cubic has no single real root (h is negative); the
        // level is 0.
        if (XP < xpConst)
        {
            return 0;
        }

        //Assign XP to d
        d = -(XP/xpConst);

        //get value of g based on calculation
        CalcG();
        //get value of h based on calculation
        CalcH();
        //get value of r based on calculation
        CalcR();
        //get value of s based on calculation
        CalcS();
        //get value of t based on calculation
        CalcT();
        //get value of u based on calculation
        CalcU();

        //Perform final calculation
        return Mathf.FloorToInt(s + u - 0.5f);
    }

    public static int GetCumulativeXPForLevel(int l)
    {
        //int n = l * (l + 1)*2l+1)/6
        int n = l * (l + 1) * (2 * l + 1);

        //needed XP = 25 * n/6
        return (xpConst * n) / 6;
    }

    static void CalcG()
    {
        float twoCubed = 2f * Mathf.Pow(1.5f, 3f);
        float aSquaredBy4 = ((3f / 4f) / Mathf.Pow(a, 2));
        float threeAdBydTriple = (27 * d) / a;

        // With a = 1/3 and b = 1/2, the first two terms are both 6.75 and cancel, leaving g = 3d.
        g = (twoCubed - aSquaredBy4 + threeAdBydTriple) / 27;
    }

    static  void CalcH()
    {
        float gSquaredBy4 = Mathf.Pow(g, 2) / 4f;
        float fTripleBy27 = Mathf.Pow(f, 3) / 27f;

        h = gSquaredBy4 + fTripleBy27;
    }

    static void CalcR()
    {
        float g_by_2 = -(g / 2f);
        float sqrtH = Mathf.Pow(h, 1f / 2f);

        r = g_by_2 + sqrtH;
    }

    static void CalcS()
    {
        s = Mathf.Pow(r, a);
    }

    static void CalcT()
    {
        float g_by_2 = -(g / 2f);
        float sqrtH = Mathf.Pow(h, 1f / 2f);

        t = g_by_2 - sqrtH;
    }

    static void CalcU()
    {
        u = Mathf.Pow(t, a);
    }

  
}
