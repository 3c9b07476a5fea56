/*
 * Draws a bottom-left debug overlay with the Lua heap size, a button that forces a full Lua
 * collection and a frame rate averaged over at least 10 frames. It draws nothing until LuaState is
 * assigned.
 */
using LuaInterface;
using UnityEngine;
namespace Nirvana
{
    public class Statistics:MonoBehaviour{
        LuaState luaState;
        static float itemHeight = 30f;
        static float itemWidth = 120f;
        float timeCount;
        int frameCount;
        int fps;
        
        public LuaState LuaState
        {
            get { return luaState; }
            set { luaState = value; }
        }
                
        void Start() {

        }


        void Update() {
            timeCount += Time.deltaTime;
            frameCount += 1;
        }

        void OnGUI(){
            if (this.LuaState == null)
            {
                return;
            }

            // LUA_GCCOUNT gives kilobytes, which are floored to two decimal megabytes: 2560 KB
            // gives 250, then 2.5.
            float LuaGCCount = Mathf.FloorToInt(this.LuaState.LuaGC(LuaGCOptions.LUA_GCCOUNT) * 100 / 1024f) / 100.0f;
            // Sizes scale from a 768-pixel reference height; at 1080 rows are about 42 by 169
            // pixels.
            float ratio = Screen.height/768f;
            float itemHeight = Statistics.itemHeight * ratio;
            float itemWidth = Statistics.itemWidth * ratio;
            float offset = itemHeight;

            GUI.Label(new Rect(0, Screen.height - offset, itemWidth, itemHeight), string.Format("lua: {0}MB", LuaGCCount));
            if (GUI.Button(new Rect(itemWidth, Screen.height - offset, itemWidth, itemHeight), "Lua GC"))
            {
                this.LuaState.LuaGC(LuaGCOptions.LUA_GCCOLLECT);
            }
            // Each row is placed one row height higher, stacking upward from the screen bottom.
            offset += itemHeight;

            if (frameCount >= 10){
                // Averages the accumulated frames: 10 frames in 0.5 s give 20 fps, then the
                // counters restart.
                fps = Mathf.FloorToInt(1 / (timeCount / frameCount));                
                frameCount = 0;
                timeCount = 0;
            }
            GUI.Label(new Rect(0, Screen.height - offset, itemWidth, itemHeight), "fps: " + fps.ToString());
            offset += itemHeight;
        }
    }
}
