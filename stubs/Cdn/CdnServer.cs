// Stand-in for the game's query and CDN server: a small HTTP server on 127.0.0.1 (a free port) that answers the
// loader's query and serves version.txt and the packs it asks for. The packs are built here in the project's own
// formats (little-endian, UTF-8): a 9-byte header (Int32 total size, byte 1 = Brotli, Int32 decompressed size)
// before a Brotli body; the init config's ten tables; the init res pack and the preload packs of AssetBundles in the
// AssetBundle stand-in's `assetName:TypeName` text; single bundles (the default font, a steal-download bundle); the
// Lua packs holding short scripts, also under lzmas/profile/ for profile mode (its login pack with a small Lua
// profiler); one sound (a WAV) under /cdn/Assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Cdn
{
    public sealed class CdnServer : IDisposable
    {
        // The asset version; the query answers "{Version}_1".
        public const string Version = "1";
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        // What it serves, by path.
        public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        // Every path asked for, in order, with the status answered.
        public readonly List<string> served = new List<string>();
        readonly int port;
        public string Url => "http://127.0.0.1:" + port;
        public string QueryUrl => Url + "/init-query.php";
        // The sound, as the audio setting names it: {update url}/Assets/{AudioPath}_{AudioMd5}.wav, AudioSize bytes.
        public const string AudioPath = "audio/ui_click";
        // The bundle the steal-download table lists for level 1.
        public const string StealBundle = "steal/xinshou_icon";
        public string AudioMd5 { get; private set; }
        public int AudioSize { get; private set; }

        // Scripts of the login Lua pack; login_strpool is required as soon as the pack arrives.
        static readonly Dictionary<string, string> LoginLua = new Dictionary<string, string>
        {
            // The login page's strings go to the engine's string pool (C# reads them back by id), the asset version too.
            ["login_strpool"] = "LoginStrPool = {}\nfor _, s in ipairs({ \"登录\", \"进入游戏\", GameRoot.GetAssetVersion() }) do LoginStrPool[s] = StringPool.LuaStringToId(s) end\n",
            ["all_cfg_item_auto"] = "AllCfgItem = {}\n",
            ["language"] = "Language = { login = \"登录\" }\n",
            ["config_usernamefilter"] = "UserNameFilter = {}\n",
        };

        // The profile build's Lua profiler: a run of the given type and its report.
        const string LuaProfile = "LuaProfile = { type = -1, runs = 0 }\n"
            + "function StartLuaProfile(profileType) LuaProfile.type = profileType; LuaProfile.runs = LuaProfile.runs + 1 end\n"
            + "function GetLuaProfileInfo() return string.format(\"type=%d,runs=%d\", LuaProfile.type, LuaProfile.runs) end\n"
            + "function StopLuaProfile() local report = GetLuaProfileInfo(); LuaProfile.type = -1; return report end\n"
            + "function CheckProfileIsNeedComplete() return false end\n";

        // bundles: more AssetBundles (in the stand-in's text) for the init config to list.
        public CdnServer(params (string name, string assets)[] bundles)
        {
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Build(bundles);
            Task.Run(Accept);
        }

        public void Dispose() => listener.Stop();

        //==================================================
        // Content

        void Build((string name, string assets)[] more)
        {
            string query = "{\"ret\":\"ok\",\"param_list\":{\"update_url\":\"" + Url + "/cdn/\",\"client_ip\":\"127.0.0.1\",\"report_url\":\"" + Url + "/report\"},"
                + "\"version_info\":{\"assets_info\":{\"version\":\"" + Version + "_1\"},\"package_info\":{\"version\":\"1\"}}}";
            files["/init-query.php"] = Encoding.UTF8.GetBytes(query);
            files["/cdn/version.txt"] = Encoding.UTF8.GetBytes(Version + "_1");

            var bundles = new Dictionary<string, string>
            {
                ["misc/bundle"] = "baseressetting.asset:SrpEngine.WebGL.WebGLBaseResSetting\ntextwarmup.asset:SrpEngine.WebGL.TextWarmupSetting\n"
                    + "emoji.txt:TextAsset\nuguiemoji.mat:Material\noptimizeshaderkeywordasset.asset:OptimizeShaderKeywordAsset\n"
                    + "qualityconfig.asset:Nirvana.QualityConfig\nuilodssetting.asset:SrpEngine.WebGL.UILodsSetting\n"
                    + "uiviewstealloadsetting.asset:SrpEngine.WebGL.UIViewStealLoadSetting\nuibaseviewsetting.asset:SrpEngine.WebGL.UIBaseViewSetting\n"
                    + "wxaudiosetting.asset:WebGLWXAudioSetting\n",
                ["misc/material"] = "uguiemoji.mat:Material\n",
                ["shaders"] = "shaderprogrammap.txt:TextAsset\nallvariants.shadervariants:ShaderVariantCollection\nshaderwarmup.asset:SrpEngine.WebGL.ShaderWarmupSetting\n",
            };
            foreach (var (name, assets) in more) bundles[name] = assets;
            var luaPacks = new Dictionary<string, Dictionary<string, string>>
            {
                ["lzmas/lua_login_brotli"] = LoginLua,
                ["lzmas/lua_xinshou_brotli"] = new Dictionary<string, string> { ["xinshou_strpool"] = "XinshouStrPool = {}\n" },
                ["lzmas/lua_misc_brotli"] = new Dictionary<string, string> { ["game_strpool"] = "GameStrPool = {}\n" },
                ["lzmas/lua_gamecfg_brotli"] = new Dictionary<string, string> { ["gamecfg_auto"] = "GameCfg = {}\n" },
                ["lzmas/lua_game_brotli"] = new Dictionary<string, string> { ["game_main"] = "GameMain = {}\n" },
            };

            // The preload packs the loader asks for by name, one bundle each.
            var packs = new[] { "login_baseres", "login_attachres", "game_baseres", "game_attachres", "xinshouscene", "xinshou0", "xinshou1" }
                .ToDictionary(n => $"lzmas/{n}_brotli", n => ("preload/" + n, n + ".prefab:GameObject\n"));
            // Single bundles, downloaded as {name}_{md5}: the default font and the bundle the steal download fetches at level 1.
            var singles = new Dictionary<string, string> { ["font_ttfs"] = "fzhtjw.ttf:Font\n", [StealBundle] = "xinshou_icon.png:Texture2D\n" };

            // 0.1 s of mono 16-bit 8 kHz silence: RIFF, WAVE, "fmt " (PCM), "data".
            var wav = new Pack().Bytes(Encoding.ASCII.GetBytes("RIFF")).I32(36 + 1600).Bytes(Encoding.ASCII.GetBytes("WAVEfmt "))
                .I32(16).I16(1).I16(1).I32(8000).I32(16000).I16(2).I16(16).Bytes(Encoding.ASCII.GetBytes("data")).I32(1600).Bytes(new byte[1600]).ToArray();
            AudioMd5 = Md5(wav);
            AudioSize = wav.Length;
            files[$"/cdn/Assets/{AudioPath}_{AudioMd5}.wav"] = wav;

            var pool = new List<string>();
            Func<string, int> id = s => { int i = pool.IndexOf(s); if (i < 0) { pool.Add(s); i = pool.Count - 1; } return i; };

            // 1. Manifest: Int32 largest size; {Int32 name id, md5 id, size, asset count, dependency count (0)}.
            var manifest = new Pack();
            manifest.I32(bundles.Values.Max(b => b.Length));
            var abPayload = new List<(string, byte[])>();
            foreach (var b in bundles.Concat(singles))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(b.Value);
                string md5 = Md5(bytes);
                // Each bundle is also served alone, as the loader downloads one outside the init res pack; the singles only so.
                files[$"/cdn/{b.Key}_{md5}"] = bytes;
                if (!singles.ContainsKey(b.Key)) abPayload.Add((b.Key, bytes));
                manifest.I32(id(b.Key)).I32(id(md5)).I32(bytes.Length).I32(b.Value.Count(c => c == '\n')).I32(0);
            }
            // Lzma index: Int32 capacity; {Int16 name length, name, Int16 md5 length, md5, Int32 size, Int32 bundle count,
            // Int16 bundle name length, bundle name}; each pack is served as {name}_{md5}.
            var lzmaIndex = new Pack().I32(packs.Count);
            foreach (var p in packs)
            {
                byte[] packed = Wrap(Table(new List<(string, byte[])> { (p.Value.Item1, Encoding.UTF8.GetBytes(p.Value.Item2)) }, true));
                string md5 = Md5(packed);
                files[$"/cdn/{p.Key}_{md5}"] = packed;
                lzmaIndex.Str16(p.Key).Str16(md5).I32(packed.Length).I32(1).Str16(p.Value.Item1);
            }
            // Init res pack: Int32 table length; {Int16 name length, name, Int32 offset after the table, Int32 size}; data.
            files[$"/cdn/lzmas/initres_brotli_{Version}"] = Wrap(Table(abPayload, true));

            // 2. Lua manifest: Int32 count; {Int32 name id, md5 id, packed size, script count, unpacked size}.
            var luaManifest = new Pack().I32(luaPacks.Count);
            foreach (var p in luaPacks)
            {
                // Lua pack: Int32 table length; {Int32 name length, name, Int32 offset after the table, Int32 size}; data.
                byte[] raw = Table(p.Value.Select(s => (s.Key, Encoding.UTF8.GetBytes(s.Value))).ToList(), false);
                byte[] packed = Wrap(raw);
                // The login pack goes by the asset version, the others by their md5.
                string md5 = p.Key == "lzmas/lua_login_brotli" ? Version : Md5(packed);
                files[$"/cdn/{p.Key}_{md5}"] = files[$"/cdn/{p.Key.Replace("lzmas/", "lzmas/profile/")}_{md5}"] = packed;
                // Profile mode's login pack: the same scripts, whose first one requires the Lua profiler ProfileWindow calls.
                if (p.Key == "lzmas/lua_login_brotli")
                {
                    var profile = p.Value.ToDictionary(s => s.Key, s => s.Key == "login_strpool" ? "require(\"luaprofile\")\n" + s.Value : s.Value);
                    profile["luaprofile"] = LuaProfile;
                    files[$"/cdn/lzmas/profile/lua_login_brotli_{md5}"] = Wrap(Table(profile.Select(s => (s.Key, Encoding.UTF8.GetBytes(s.Value))).ToList(), false));
                }
                luaManifest.I32(id(p.Key)).I32(id(md5)).I32(packed.Length).I32(p.Value.Count).I32(raw.Length);
            }

            // 0. String pool: Int32 count; count Int32 offsets (from the offset table's start); the bytes. The last
            // string runs to the end of the (pooled) buffer, so an empty one closes the pool.
            pool.Add("");
            var strings = pool.Select(Encoding.UTF8.GetBytes).ToList();
            var stringPool = new Pack().I32(pool.Count);
            int at = pool.Count * 4;
            foreach (var s in strings) { stringPool.I32(at); at += s.Length; }
            foreach (var s in strings) stringPool.Bytes(s);

            // 9. Material data: Int32 7; 7 x (offset after the head, size); seven empty tables (Int32 count 0).
            var materials = new Pack().I32(7);
            for (int i = 0; i < 7; i++) materials.I32(i * 4).I32(4);
            for (int i = 0; i < 7; i++) materials.I32(0);

            var tables = new[]
            {
                stringPool.ToArray(), manifest.ToArray(), luaManifest.ToArray(),
                lzmaIndex.ToArray(),                    // 3. lzma index (the init res pack is not listed)
                new Pack().I32(0).ToArray(),            // 4. asset database
                // 5. steal download: full and light counts, then (Int32 name id, Int32 level) for each list
                new Pack().I32(1).I32(1).I32(id(StealBundle)).I32(1).I32(id(StealBundle)).I32(1).ToArray(),
                new byte[0], new byte[0],               // 6. Lua name map, 7. alias atlases
                new Pack().I32(0).I32(0).I32(0).ToArray(), // 8. steal load: two asset counts, UI LOD lzma count
                materials.ToArray(),
            };
            // Init config: Int32 10; 10 x (Int32 start after the head, Int32 length); the tables.
            var cfg = new Pack().I32(tables.Length);
            int start = 0;
            foreach (var t in tables) { cfg.I32(start).I32(t.Length); start += t.Length; }
            foreach (var t in tables) cfg.Bytes(t);
            files[$"/cdn/lzmas/initcfg_brotli_{Version}"] = Wrap(cfg.ToArray());
        }

        static byte[] Table(List<(string name, byte[] data)> items, bool shortNames)
        {
            var head = new Pack();
            int offset = 0;
            foreach (var (name, data) in items)
            {
                byte[] n = Encoding.UTF8.GetBytes(name);
                if (shortNames) head.I16(n.Length); else head.I32(n.Length);
                head.Bytes(n).I32(offset).I32(data.Length);
                offset += data.Length;
            }
            var pack = new Pack().I32((int)head.Length).Bytes(head.ToArray());
            foreach (var (_, data) in items) pack.Bytes(data);
            return pack.ToArray();
        }

        static byte[] Wrap(byte[] raw)
        {
            var body = new MemoryStream();
            using (var brotli = new BrotliStream(body, CompressionLevel.Optimal, true)) brotli.Write(raw, 0, raw.Length);
            return new Pack().I32(9 + (int)body.Length).Byte(1).I32(raw.Length).Bytes(body.ToArray()).ToArray();
        }

        public static string Md5(byte[] bytes) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(bytes)).ToLowerInvariant();

        sealed class Pack : MemoryStream
        {
            public Pack I32(int v) { Write(BitConverter.GetBytes(v)); return this; }
            public Pack I16(int v) { Write(BitConverter.GetBytes((short)v)); return this; }
            public Pack Str16(string v) { byte[] b = Encoding.UTF8.GetBytes(v); return I16(b.Length).Bytes(b); }
            public Pack Byte(byte v) { WriteByte(v); return this; }
            public Pack Bytes(byte[] v) { Write(v); return this; }
        }

        //==================================================
        // HTTP

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    string[] request = (Line(stream) ?? "").Split(' ');
                    int length = 0, n = 0, r;
                    for (string line; !string.IsNullOrEmpty(line = Line(stream));)
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
                    var posted = new byte[length];
                    while (n < length && (r = stream.Read(posted, n, length - n)) > 0) n += r;
                    string path = request.Length > 1 ? request[1].Split('?')[0] : "/";
                    bool found = files.TryGetValue(path, out var body) || path == "/report";
                    body ??= Encoding.ASCII.GetBytes(found ? "ok" : "Not Found");
                    lock (served) served.Add($"{request[0]} {path} {(found ? 200 : 404)}");
                    var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Length: {body.Length}\r\nContent-Type: application/octet-stream\r\nConnection: close\r\n\r\n");
                    stream.Write(head);
                    stream.Write(body);
                }
                catch (IOException) { }
            }
        }

        static string Line(Stream s)
        {
            var line = new List<byte>();
            int c;
            while ((c = s.ReadByte()) >= 0 && c != '\n') if (c != '\r') line.Add((byte)c);
            return c < 0 && line.Count == 0 ? null : Encoding.ASCII.GetString(line.ToArray());
        }
    }
}
