/*
 * Draws a predicted orbit path as faded GL lines after normal rendering, in this object's local
 * space. The number of segments grows as fewer planets remain under the object tagged "PARENT".
 * StartDraw, FadeCurveOff, ForceDraw and ForceOff each stop any running coroutine first, so only
 * one fade changes cutoff at a time.
 */
using UnityEngine;
using System.Collections;

public class TestCurver : MonoBehaviour {
    public Vector3 _startPos;
    public Vector3 _velocity;
    public int lineCount = 10;
    public float delta = 0.1f;
    public float cutoff;
    public bool draw;
    /// <summary>
    /// Shared by every instance and created once by whichever instance wakes first.
    /// </summary>
    static Material lineMaterial;

    static void CreateLineMaterial()
    {
        if (!lineMaterial)
        {
            // Unity has a built-in shader that is useful for drawing
            // simple colored things.
            var shader = Shader.Find("Hidden/Internal-Colored");
            lineMaterial = new Material(shader);
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            // Turn on alpha blending
            lineMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            lineMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            // Turn backface culling off
            lineMaterial.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
            // Turn off depth writes
            lineMaterial.SetInt("_ZWrite", 0);
        }
    }

    void Awake()
    {
        CreateLineMaterial();
    }

    // Will be called after all regular rendering is done
    public void OnRenderObject()
    {
        if (draw) {
            lineMaterial.SetPass(0);
            GL.PushMatrix();
            // Set transformation matrix for drawing to
            // match our transform
            GL.MultMatrix(transform.localToWorldMatrix);

            // Draw lines
            GL.Begin(GL.LINES);
            DrawForwards();
            GL.End();
            GL.PopMatrix();
        }
    }

    /// <summary>
    /// Fades segments linearly along the path. With lineCount 10 and difficulty 0.5 the total is 5,
    /// so segment l gets (5 - l) / 5: 1, 0.8, and down to 0 at the last.
    /// </summary>
    float GetAlpha(float lineCount, float l)
    {
        float difficulty = GetDifficulty();
        float totalVal = lineCount * difficulty;
        return totalVal > 0 ? (totalVal - l) / totalVal : 0;
    }

    /// <summary>
    /// Returns (36 - planets) / 36, floored at 0; 18 planets give 0.5, and 36 or more give 0.
    /// </summary>
    float GetDifficulty() {
        var planetCount = GameObject.FindGameObjectWithTag("PARENT").transform.childCount;
        var orbitsGone = Mathf.Max(36 - planetCount, 0);
        return orbitsGone / 36.0f;
        
    }

    public void DrawForwards(float scale = 1.0f)
    {
        
        Vector3 current = new Vector3(_startPos.x * scale, _startPos.y * scale, _startPos.z * scale);
        Vector3 vel = new Vector3(_velocity.x * scale, _velocity.y * scale, _velocity.z * scale);
        Vector3 accell = vel - current;
        var diff = GetDifficulty();
        // Even with difficulty 0, one segment is drawn at j = 0, but its alpha is 0.
        for (float j = 0; j <= lineCount * diff; j++)
        {
            float alpha = GetAlpha(lineCount, j);
            GL.Color(new Color(1f, 1f, 1f, alpha * cutoff));
            GL.Vertex3(current.x, current.y, current.z);
            // Each step adds a pull toward the origin proportional to the offset, then moves by
            // the updated value, so the path bends around the origin.
            accell += ((Vector3.zero - current) * delta);
            current += (accell * delta);
            GL.Vertex3(current.x, current.y, current.z);
        }

    }

    public void StartDraw()
    {
        StopAllCoroutines();
        StartCoroutine(DrawCurve());
    }

    public void ForceDraw()
    {
        StopAllCoroutines();
        cutoff = 1.0f;
        draw = true;
    }

    public void ForceOff()
    {
        StopAllCoroutines();
        cutoff = 0.0f;
        draw = false;
    }

    public void FadeCurveOff()
    {
        StopAllCoroutines();
        StartCoroutine(FadeOff());
    }

    IEnumerator DrawCurve()
    {
        draw = true;
        yield return null;
        while (cutoff <= 0.95f) {
            // The step is a fixed 1% per frame, so rising from 0 past 0.95 takes about 299 frames,
            // roughly five seconds at 60 fps.
            cutoff = Mathf.Lerp(cutoff, 1.0f, (1f / 100f));
            yield return null;
        }
        cutoff = 1.0f;
        yield return null;
    }

    IEnumerator FadeOff()
    {
        yield return null;
        while (cutoff >= 0.05f) {
            // At 1/40 per frame, falling from 1 below 0.05 takes about 119 frames; only then is
            // draw turned off.
            cutoff = Mathf.Lerp(cutoff, 0.0f, (1f / 40f));
            yield return null;
        }
        cutoff = 0.0f;
        draw = false;
        yield return null;

        
    }
}
