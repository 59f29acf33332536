// Stand-ins for the camera image effects that src names and no registry serves: Standard Assets'
// DepthOfField, Colorful's BaseEffect and FastVignette, FxPro and SSAOPro. There is no renderer:
// each holds the fields and properties that src sets; BaseEffect gives its effects a Material and
// OnRenderImage.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfField : MonoBehaviour
    {
        public float aperture = 0.5f;
    }
}

namespace Colorful
{
    public abstract class BaseEffect : MonoBehaviour
    {
        Material material;
        protected Material Material => material ??= new Material();
        protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) => Graphics.Blit(source, destination);
    }

    public class FastVignette : MonoBehaviour
    {
        public float Darkness = 35f;
        public float Sharpness = 10f;
    }
}

public class FxPro : MonoBehaviour
{
    public float FilmGrainTiling = 4f;
}

public class SSAOPro : MonoBehaviour
{
    public enum SampleCount { Low, Medium }

    public float CutoffDistance = 150f;
    public SampleCount Samples = SampleCount.Medium;
}
