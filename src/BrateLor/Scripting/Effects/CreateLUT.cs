using UnityEngine;

namespace BrateLor.Scripting.Effects
{
    public static class CreateLUT /* Contains functions that aid in the creation of LUT textures. */
    {
        #region Functions

        public static void fromGradient(int steps, Gradient gradient, ref Texture2D texture)
        {
            // Delete and re-create texture. This is basically an un-optimized re-size procedure.

            if (texture)
                Object.Destroy(texture);

            texture = new Texture2D(steps /* Texture width - how many steps in transition/gradient. */, 1 /* Texture height. */);

            texture.SetPixel(0, 0, gradient.Evaluate(0.0f));
            // With steps of 1 this writes the same pixel as the line above, so only the end colour
            // remains.
            texture.SetPixel((steps - 1), 0, gradient.Evaluate(1.0f));

            for (int i = 1; i < (steps - 1); i++)
            {
                // Calculate where on the gradient's 0->1 range
                // this pixel should go, so that we get
                // the whole transition in the given number of steps.

                float time = (float)i / (steps - 1);

                Color color = gradient.Evaluate(time);

                texture.SetPixel(i, 0, color);
            }

            // This is critical. Please don't forget.

            // Final result is seemingly-smooth transition from
            // start to end through Gradient's keys.

            texture.Apply();
        }


        public static void fromAnimationCurve(int steps, AnimationCurve curve, ref Texture2D texture)
        {
            if (texture)
                Object.Destroy(texture);

            texture = new Texture2D(steps, 1);

            // The curve value goes in alpha with RGB at zero. The default RGBA32 format keeps it
            // to 8 bits and clamps it to 0..1.
            texture.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, curve.Evaluate(0.0f)));
            texture.SetPixel((steps - 1), 0, new Color(0.0f, 0.0f, 0.0f, curve.Evaluate(1.0f)));

            for (int i = 1; i < (steps - 1); i++)
            {
                // Calculate where on the curve's 0->1 range
                // this pixel should go, so that we get
                // the whole transition in the given number of steps.

                float time = (float)i / (steps - 1);
                float value = curve.Evaluate(time);

                texture.SetPixel(i, 0, new Color(0.0f, 0.0f, 0.0f, value));
            }

            // Without Apply the pixel changes never reach the GPU copy used for sampling.
            texture.Apply();
        }

        #endregion
    }
}
