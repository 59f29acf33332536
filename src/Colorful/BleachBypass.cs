/*
 * Post-processes the camera image by blitting it through the effect's material, passing the Amount
 * blend factor to the shader as _Amount, or copying the image unchanged when Amount is zero or
 * below.
 */
using System;
using UnityEngine;

namespace Colorful
{
    [ExecuteInEditMode]
    [AddComponentMenu("Colorful FX/Color Correction/Bleach Bypass")]
    [HelpURL("http://docs.example/colorful/doc/color-correction/bleach-bypass.html")]
    public class BleachBypass : BaseEffect
    {

        #region Public properties

        [Range(0, 1), Tooltip("Blending factor.")]
        public float Amount = 1f;

        #endregion

        #region Rendering

        protected override void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Zero or a negative value skips the shader pass entirely and does a plain copy.
            if (Amount <= 0f)
            {
                Graphics.Blit(source, destination);
                return;
            }

            Material.SetFloat("_Amount", Amount);
            Graphics.Blit(source, destination, Material);
        }

        #endregion
    }
}
