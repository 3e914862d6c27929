/*
 * Shows a floating text message that fades from full alpha to zero while rising 0.5 units over its
 * lifetime, then returns itself to the pool.
 */
using UnityEngine;

public class FXTextIndication : MonoBehaviour, IReset {
    TextMesh text;
    Color col;
    Color tempCol;

    void Awake()
    {
        text = GetComponent<TextMesh>();
        col = text.color;
    }

    public void Initialize(string message, float lifeTime = 1.5f, int fontSize = 30, Color? color = null)
    {
        // A nullable Color permits an optional colour argument, and null falls back to white.
        if (color == null)
            color = Color.white;
        text.text = message;
        text.fontSize = fontSize;
        text.color = (Color)color;

        LeanTween.value(gameObject, SetTextAlpha, 1, 0, lifeTime).setOnComplete(OnIndicationComplete);
        LeanTween.move(gameObject, new Vector3(transform.position.x, transform.position.y + 0.5f, 0), lifeTime);
    }

    void SetTextAlpha(float alpha)
    {
        tempCol = text.color;
        tempCol.a = alpha;
        text.color = tempCol;
    }

    void OnIndicationComplete()
    {
        Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
    }


    #region IReset
    public void ResetToDefaults()
    {
        // Puts back the colour captured in Awake and clears the text for the next use.
        text.color = col;
        text.text = string.Empty;
    }
    #endregion
}
