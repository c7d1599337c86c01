/*
 * Blits each camera frame through the assigned material when image effects are supported;
 * otherwise it copies the frame unchanged.
 */
using UnityEngine;

public class InvertScreenEffect : PostEffectsBase {
    public Material mat;

    public override bool CheckResources()
    {
        CheckSupport(false);

        return isSupported;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (!CheckResources())
        {
            Graphics.Blit(source, destination);
            return;
        }
        
        Graphics.Blit(source, destination, mat);
    }
}
