/*
 * Pixelates the camera image by dividing the screen into BlockCount columns and a row count scaled
 * by aspect ratio. Each rendered frame it passes these counts and their reciprocals to the shader
 * material from ImageEffectBase, then blits the source through it.
 */
using Assets.Pixelation.Example.Scripts;
using System;
using UnityEngine;
namespace Assets.Pixelation.Scripts
{
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Color Adjustments/Pixelation")]
    public class Pixelation : ImageEffectBase
    {
        [Range(64f, 512f)]
        public float BlockCount = 128f;

        // Called by camera to apply image effect
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            var ratio = Camera.main.aspect;
            // Rows are columns divided by the main camera's aspect, so blocks stay square; at 16:9
            // with 128 columns this gives (128, 72) and block size (1/128, 1/72).
            var blockCount = new Vector2(BlockCount, BlockCount / ratio);
            var blockSize = new Vector2(1.0f / blockCount.x, 1.0f / blockCount.y);
            material.SetVector("BlockCount", blockCount);
            material.SetVector("BlockSize", blockSize);

            Graphics.Blit(source, destination, material);
        }

    }
}
