/*
 * Draws a screen-space lens flare for one light as a single mesh of textured quads, one quad per
 * sprite block of the light's flare asset. SetLightData binds the light and resets the fade. Each
 * pass Execute then projects the light to the screen, tests whether it is on screen and
 * unobstructed, advances a fade in or out, and draws. The fade amount scales sprite size and
 * alpha, and the mesh, vertex lists and property block are reused every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
    public class SRPLensFlare : IFeature, IExecute
    {
        private Transform lightTransform;
        private FlareLightData lightData;
        private Vector2 screenHalfSize;
        public Vector3 sourceCoordinate;
        public float fadeoutScale;
        /// <summary>
        /// State 1 fades in, state 2 fades out, and state 3 holds with the flare hidden.
        /// </summary>
        public int fadeState;
        /// <summary>
        /// Seconds for a full fade. At 0.1 s, a 0.02 s frame changes fadeoutScale by 0.2, so a fade
        /// takes five such frames.
        /// </summary>
        private float fadeoutTime;
        private static int textureId = Shader.PropertyToID("_BaseMap");
        private MaterialPropertyBlock propertyBlock;
        private Mesh mesh;
        private List<Vector3> vertList;
        private List<Vector2> uvList;
        private List<Color> colorList;
        private List<int> triangleList;

        public SRPLensFlare()
        {
            fadeoutTime = 0.1f;
            vertList = new List<Vector3>();
            uvList = new List<Vector2>();
            colorList = new List<Color>();
            triangleList = new List<int>();
            mesh = new Mesh();
            propertyBlock = new MaterialPropertyBlock();
        }

        public void SetLightData(Transform lightTransform, FlareLightData lightData)
        {
            this.lightTransform = lightTransform;
            this.lightData = lightData;
            this.sourceCoordinate = Vector3.zero;
            this.fadeoutScale = 0;
            this.fadeState = 1;
        }

        public void Execute(PassEvent passEvent, PipelineContext pipelineContext)
        {
            // Nothing is drawn until SetLightData has supplied a light transform and data whose
            // asset is set.
            if (this.lightData == null || null == this.lightData.asset || null == this.lightTransform)
            {
                return;
            }

            Update(pipelineContext);
        }

        public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
        {
        }

        public AttributeFlag GetAttributeFlag(PipelineContext pipelineContext)
        {
            return AttributeFlag.None;
        }

        void Update(PipelineContext pipelineContext)
        {
            Camera camera = pipelineContext.camera;
            // Gives the pixel center of the camera viewport, which is the axis the flare sprites
            // line up along.
            screenHalfSize = new Vector2(camera.scaledPixelWidth / 2 + camera.pixelRect.xMin, camera.scaledPixelHeight / 2 + camera.pixelRect.yMin);
            // A directional light is placed 10000 units back along its forward axis, so the flare
            // sits where its light comes from. Other lights use their position.
            Vector3 screenPos = camera.WorldToScreenPoint(lightData.directional ? lightTransform.position - (10000.0f * lightTransform.forward) : lightTransform.position);
            sourceCoordinate = new Vector3(screenPos.x, screenPos.y, screenPos.z);
            bool isInsight = CheckIn(pipelineContext);

            // A hidden light with some fade left fades out. A visible light below full fades in. A
            // hidden light that is fully faded holds. A visible light at full scale keeps its
            // state, and the clamp holds it at 1.
            if (this.fadeoutScale > 0 && !isInsight)
            {
                this.fadeState = 2;
            }

            if (this.fadeoutScale < 1)
            {
                if (isInsight)
                {
                    this.fadeState = 1;
                }
            }

            if (!isInsight && fadeoutScale <= 0 && fadeState != 3)
            {
                this.fadeState = 3;
            }

            switch (this.fadeState)
            {
                //渐入
                case 1:
                    {
                        this.fadeoutScale += Time.deltaTime / fadeoutTime;
                        this.fadeoutScale = Mathf.Clamp(this.fadeoutScale, 0, 1);
                        break;
                    }
                //渐出
                case 2:
                    {
                        this.fadeoutScale -= Time.deltaTime / fadeoutTime;
                        this.fadeoutScale = Mathf.Clamp(this.fadeoutScale, 0, 1);
                        break;
                    }
                case 3:
                    break;
            }

            DrawMesh(pipelineContext);
        }

        private bool CheckIn(PipelineContext pipelineContext)
        {
            Camera camera = pipelineContext.camera;
            // A light off the viewport rect, or with a screen depth under 0.25 (which includes
            // behind the camera), is not in sight.
            if (sourceCoordinate.x < camera.pixelRect.xMin || sourceCoordinate.y < camera.pixelRect.yMin
                || sourceCoordinate.x > camera.pixelRect.xMax || sourceCoordinate.y > camera.pixelRect.yMax
                || sourceCoordinate.z < 0.25f)
            {
                return false;
            }

            //障碍检测
            Vector3 pos = camera.transform.position;
            Vector3 target = lightData.directional ? -lightTransform.forward * 10000 : lightTransform.position;
            RaycastHit raycastHit;
            // ignoreLayers is passed as the ray's layer mask. The return value is ignored: on a
            // miss, raycastHit keeps its default point of zero, which the check below treats as
            // clear.
            Physics.Raycast(new Ray(pos, target - pos), out raycastHit, float.PositiveInfinity, (int)lightData.ignoreLayers);

            // A hit closer than the light blocks the flare.
            if (Vector3.Distance(raycastHit.point, pos) < Vector3.Distance(target, pos))
            {
                if (raycastHit.point == Vector3.zero)
                {
                    return true;
                }
                return false;
            }

            return true;
        }

        private void DrawMesh(PipelineContext pipelineContext)
        {
            float scale = fadeoutScale;

            // Fully faded flares skip mesh building and drawing.
            if (scale <= 0)
            {
                return;
            }
            Camera camera = pipelineContext.camera;

            // Vertices are stored relative to a point 0.1 units ahead of the camera, and the draw
            // matrix adds that point back.
            Vector3 offset = camera.transform.position + camera.transform.forward * 0.1f;

            mesh.Clear();
            this.colorList.Clear();
            this.triangleList.Clear();
            this.vertList.Clear();
            this.uvList.Clear();

            FlareLightData lightData = this.lightData;

            Texture2D flareTexture = lightData.asset.flareSprite;

            // Gives the angle, in radians, of the center-to-light direction measured from screen
            // up, plus 45 degrees. Rotated sprites spin by this angle.
            float angle = (45.0f + Vector2.SignedAngle(Vector2.up, new Vector2(sourceCoordinate.x - screenHalfSize.x, sourceCoordinate.y - screenHalfSize.y) )) / 180.0f * Mathf.PI;

            for (int i = 0; i < lightData.asset.spriteBlocks.Count; i++)
            {
                Rect rect = lightData.asset.spriteBlocks[i].block;
                // Half size in pixels is the texture size times the block's UV size, halved, times
                // the block scale, and with fadeWithScale also times 0.5 + 0.5·fade. For example,
                // a 512 px texture with UV width 0.25 and scale 1 gives 64 px, which shrinks to 48
                // px at fade 0.5.
                float width = flareTexture.width * rect.width / 2f * lightData.asset.spriteBlocks[i].scale * (lightData.asset.fadeWithScale ? scale * 0.5f + 0.5f : 1);
                float height = flareTexture.height * rect.height / 2f * lightData.asset.spriteBlocks[i].scale * (lightData.asset.fadeWithScale ? scale * 0.5f + 0.5f : 1);
                // Blocks sit along the center-to-light line: offset 0 is on the light, -1 is the
                // viewport center, and -2 mirrors the light across the center.
                Vector2 offsetVal = new Vector2(sourceCoordinate.x - screenHalfSize.x, sourceCoordinate.y - screenHalfSize.y) * lightData.asset.spriteBlocks[i].offset;
                Vector3 coord = new Vector3(sourceCoordinate.x + offsetVal.x, sourceCoordinate.y + offsetVal.y, sourceCoordinate.z);

                if (lightData.asset.spriteBlocks[i].useRotation)
                {
                    // Rotated sprites use the half diagonal as their radius and place the four
                    // corners at 90 degree steps from the angle, so the quad turns with the
                    // light's direction.
                    float per = Mathf.Sqrt(width * width + height * height);
                    float x = per * Mathf.Cos(angle);
                    float y = per * Mathf.Sin(angle);
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x - y, coord.y + x, coord.z)) - offset);
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x - x, coord.y - y, coord.z)) - offset);
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x + x, coord.y + y, coord.z)) - offset);
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x + y, coord.y - x, coord.z)) - offset);
                }
                else
                {
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x - width, coord.y + height, coord.z)) - offset);
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x - width, coord.y - height, coord.z)) - offset);
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x + width, coord.y + height, coord.z)) - offset);
                    vertList.Add(camera.ScreenToWorldPoint(new Vector3(coord.x + width, coord.y - height, coord.z)) - offset);
                }
                // The UVs and indices follow the corner order top-left, bottom-left, top-right,
                // bottom-right, giving two triangles per quad starting at index i·4.
                uvList.Add(rect.position + new Vector2(0, rect.height));
                uvList.Add(rect.position);
                uvList.Add(rect.position + rect.size);
                uvList.Add(rect.position + new Vector2(rect.width, 0));
                triangleList.Add(i * 4);
                triangleList.Add(i * 4 + 3);
                triangleList.Add(i * 4 + 1);
                triangleList.Add(i * 4);
                triangleList.Add(i * 4 + 2);
                triangleList.Add(i * 4 + 3);

                Color color1 = lightData.asset.spriteBlocks[i].useLightColor ? lightData.color : new Color(1, 1, 1, 1);
                color1 *= this.lightData.Brightness;

                Color color2 = lightData.asset.spriteBlocks[i].color;
                float alpha = lightData.asset.fadeWithAlpha ? scale : 1;
                // Alpha falls with distance from the light along the line: offset 0 keeps 1, and
                // offset ±0.75 halves it.
                alpha *= (1.5f - Mathf.Abs(lightData.asset.spriteBlocks[i].offset)) / 1.5f;
                color2 *= new Vector4(color1.r, color1.g, color1.b, alpha);
                // The block color is tinted by the light color (or white) times brightness and by
                // the faded alpha, then converted to linear.
                color2 = color2.linear;
                this.colorList.Add(color2);
                this.colorList.Add(color2);
                this.colorList.Add(color2);
                this.colorList.Add(color2);
            }

            mesh.SetVertices(vertList);
            mesh.SetUVs(0, uvList);
            mesh.SetTriangles(triangleList, 0);
            mesh.SetColors(this.colorList);

            propertyBlock.SetTexture(textureId, lightData.asset.flareSprite);

            // The pooled buffer is executed on the context immediately and then returned to the
            // pool.
            CommandBuffer commandBuffer = CommandBufferPool.Get();
            Matrix4x4 trs = Matrix4x4.TRS(offset, Quaternion.identity, Vector3.one);
            Material material = pipelineContext.resources.featureMaterials.lensFlare;

            commandBuffer.DrawMesh(mesh, trs, material, 0, 0, propertyBlock);

            pipelineContext.context.ExecuteCommandBuffer(commandBuffer);

            CommandBufferPool.Release(commandBuffer);
        }
    }
}
