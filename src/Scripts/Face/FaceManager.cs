/*
 * Builds UV rectangles for a 1024-pixel face texture: left-eye frames, then right-eye frames, then
 * mouth frames, stored in that order in uvQuads so a frame index picks eyes or mouth by range.
 * MakeUVRects fills the array and then sets madeRects.
 */
using UnityEngine;
[System.Serializable]
public class FaceManager : QuadManager {
    public float eyeHeight = 128;
    public float eyeWidth = 100;
    public float mouthWidth = 200;
    public float mouthHeight = 128;
    public int leftEyes = 16;
    public int rightEyes = 16;
    public int mouths = 8;
    public virtual void Awake() {
        textureSize = 1024;
    }
    public override void Start() {
        base.Start();
    }
    public override void MakeUVRects() {
        var totalQuads = leftEyes + rightEyes + mouths;
        uvQuads = new UVQuad[totalQuads];
        var index = 0;
        int x = 0;
        int y = 0;
        var r = new Rect();
        x = 0;
        y = 0;
        var col = 0;
        for (var i = 0; i < leftEyes; i++) {
            // After eight frames the eye column jumps two eye-widths right and restarts at the
            // top, giving two columns of eight; with the default width 100, left eyes sit at x 0
            // and 200.
            if (i == 8) {
                x = (int)(x + eyeWidth * 2);
                col = 0;
            }
            y = (int)(col * eyeHeight);
            r = new Rect(x, y, eyeWidth, eyeHeight);
            uvQuads[index] = new UVQuad();
            uvQuads[index].updateQuadFromRect(r, textureSize);
            index++;
            col++;
        }
        // Right eyes start one eye-width in, interleaving with the left-eye columns at x 100 and
        // 300.
        x = (int)eyeWidth;
        y = 0;
        col = 0;
        for (var i = 0; i < rightEyes; i++) {
            if (i == 8) {
                x = (int)(x + eyeWidth * 2);
                col = 0;
            }
            y = (int)(col * eyeHeight);
            r = new Rect(x, y, eyeWidth, eyeHeight);
            uvQuads[index] = new UVQuad();
            uvQuads[index].updateQuadFromRect(r, textureSize);
            index++;
            col++;
        }
        x = 1024;
        y = 0;
        col = 0;
        for (var i = 0; i < mouths; i++) {
            y = (int)(i * mouthHeight);
            r = new Rect(x - mouthWidth, y, mouthWidth, mouthHeight);
            uvQuads[index] = new UVQuad();
            uvQuads[index].updateQuadFromRect(r, textureSize);
            index++;
        }
        madeRects = true;
    }
}
