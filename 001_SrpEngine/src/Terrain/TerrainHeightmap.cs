/*
 * Stores a square heightmap as a flat row-major float array and hands it out as single samples, a
 * 2D array or an RFloat texture. TryValidData runs at the start of every read and repairs bad
 * state: it defaults the resolution to 1025 and replaces a missing or wrong-sized array with
 * zeros. The 2D array and the texture are cached and are rebuilt only after SetData or SetHeights,
 * which clear the 2D cache and destroy the textures.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine.Terrain
{
    /// <summary>
    /// 地形高度信息类
    /// </summary>
    [System.Serializable]
    public class TerrainHeightmap
    {
        //包含整个地形的高度信息
        public float[] heights;

        public int heightmapResolution = 1025;

        /// <summary>
        /// 校验数据是否存在问题,防止使用时出错
        /// </summary>
        private void TryValidData()
        {
            if (heightmapResolution <= 0)
            {
                heightmapResolution = 1025;
            }

            // Any size mismatch discards the data: SetHeights with 100 values and resolution 10
            // keeps them, but resolution 11 replaces them with 121 zeros.
            if (null == heights || heightmapResolution * heightmapResolution != heights.Length)
            {
                heights = new float[heightmapResolution * heightmapResolution];
                unityTerrain_heights = null;
            }
        }

        /// <summary>
        /// 设置地形高度信息
        /// </summary>
        /// <param name="heights"></param>
        /// <param name="resolution"></param>
        public void SetData(float[] heights, int resolution)
        {
            this.heights = heights;
            normalmap = null;
            this.heightmapResolution = resolution;
            unityTerrain_heights = null;
            TryValidData();
            DestoryAllTextures();
        }

        public void SetHeights(float[] heights, int resolution)
        {
            this.heights = heights;
            this.heightmapResolution = resolution;
            unityTerrain_heights = null;
            TryValidData();
            DestoryAllTextures();
        }

        public float GetHeightInUV(float x, float y)
        {
            // Convert.ToInt32 rounds to nearest with ties to even, so with resolution 1025 a u of
            // 0.5 gives 512.5 and then 512, and a u of 1.0 gives 1025, which the clamp below turns
            // into 1024.
            int posX = System.Convert.ToInt32(x * heightmapResolution);
            int posY = System.Convert.ToInt32(y * heightmapResolution);
            return GetHeightInPixels(posX, posY);
        }

        public float GetHeightInPixels(int x, int y)
        {
            TryValidData();
            x = Mathf.Clamp(x, 0, heightmapResolution - 1);
            y = Mathf.Clamp(y, 0, heightmapResolution - 1);
            return heights[y * heightmapResolution + x];
        }

        public float SampleHeightByFormula(Vector3 v1, Vector3 v2, Vector3 v3, float x, float z)
        {
            float Bx3z1 = v2.x - v1.x;
            float By3z1 = v2.y - v1.y;
            float Bz3z1 = v2.z - v1.z;
            float Bx2z1 = v3.x - v1.x;
            float By2z1 = v3.y - v1.y;
            float Bz2z1 = v3.z - v1.z;

            // a, b and c form the cross product of the two edges from v1, which is the plane
            // normal, and d places the plane through v1; the return solves a*x + b*y + c*z + d = 0
            // for y. For v1=(0,0,0), v2=(1,1,0), v3=(0,0,1) this gives a=1, b=-1, c=0, d=0, so
            // x=0.5 returns 0.5. A vertical triangle has b = 0 and no single height.
            float a = By3z1 * Bz2z1 - By2z1 * Bz3z1;
            float b = Bx2z1 * Bz3z1 - Bx3z1 * Bz2z1;
            float c = Bx3z1 * By2z1 - Bx2z1 * By3z1;
            float d = -a * v1.x - b * v1.y - c * v1.z;
            return  (a * x + c * z + d) / -b;
        }


        Texture2D heightmap;
        public Color[] normals;
        public Texture2D normalmap;

        public void DestoryAllTextures()
        {
            if (null != heightmap)
            {
                CoreUtils.Destroy(heightmap);
                heightmap = null;
            }

            if (null != heightmapRT)
            {
                RenderTexture.ReleaseTemporary(heightmapRT);
                heightmapRT = null;
            }

            if (null != normalmapRT)
            {

                RenderTexture.ReleaseTemporary(normalmapRT);
                normalmapRT = null;
            }
        }

        float[,] unityTerrain_heights;
        public float[,] GetHeightsForUnityTerrain()
        {
            TryValidData();
            if (null != unityTerrain_heights)
            {
                return unityTerrain_heights;
            }

            unityTerrain_heights = new float[heightmapResolution, heightmapResolution];
            for (int i = 0; i < heights.Length; i++)
            {
                // Row i / resolution and column i % resolution, so the first index is y and the
                // second x, the same layout GetHeightInPixels reads.
                var index1 = i / heightmapResolution;
                var index2 = i % heightmapResolution;
                unityTerrain_heights[index1, index2] = heights[i];
            }
            
            return unityTerrain_heights;
        }



        public float[] GetHeights()
        {
            TryValidData();
            return heights;
        }

        public Texture2D GetHeightmap()
        {
            TryValidData();


            if (null == heightmap)
            {
                heightmap = new Texture2D(heightmapResolution, heightmapResolution, TextureFormat.RFloat, 1, true);
                heightmap.SetPixelData(heights, 0);
                heightmap.Apply();
            }
            return heightmap;
        }

        RenderTexture heightmapRT;
        RenderTexture normalmapRT;

    }
}
