/*
 * Checks three low-level pieces directly, without a boot: the JSON reader and writer from
 * Json.Analysis, LZMA decoding in WebGLUnCompress and the keyed EncryptStream file stream. The
 * classes here do not derive from PlayerTest and do not share state with each other.
 */
using System;
using System.IO;
using System.Linq;
using Json.Analysis;
using SharpCompress.Compressors.LZMA;
using SrpEngine.WebGL;
using Xunit;

public class JsonTests
{
    [Fact]
    public void ParsesNestedQueryTextAndReadsValuesByPath()
    {
        // One document covers escaped slashes, nested objects, an array that mixes a string with
        // an exponent number and a negative number, and the true and null literals.
        var root = (JsonObject)JsonConvert.AnalysisJson(
            "{\"param_list\": {\"update_url\": \"http:\\/\\/cdn\\/a\", \"fallback_url\": [\"x\", 2.5e1, -3]," +
            " \"open\": true, \"none\": null}, \"version_info\": {\"assets_info\": {\"version\": \"12_3\"}}}");

        Assert.Equal("http://cdn/a", root.GetValue("param_list", "update_url").ToString());
        Assert.Equal("12_3", root.GetValue("version_info", "assets_info", "version").ToString());
        Assert.True(((JsonBoolean)root.GetValue("param_list", "open")).Value);
        Assert.IsType<JsonNull>(root.GetValue("param_list", "none"));
        var fallback = root.GetArrayValue("param_list", "fallback_url");
        Assert.Equal(3, fallback.Count);
        Assert.Equal(25.0, ((JsonNumber)fallback[1]).Value);
        Assert.Equal(-3.0, ((JsonNumber)fallback[2]).Value);
        // When the path runs past a string value, GetValue returns null rather than throwing.
        // GetArrayValue likewise returns null when the value at the path is not an array.
        Assert.Null(root.GetValue("param_list", "update_url", "deeper"));
        Assert.Null(root.GetArrayValue("param_list", "update_url"));
    }

    [Fact]
    public void WritesQuotesAndBackslashesSoTheTextReadsBack()
    {
        var root = (JsonObject)JsonConvert.AnalysisJson("{\"k\\\"\": \"a\\\"b\\\\c\\n\", \"arr\": [\"x\\\"y\", 1.5]}");

        // This is a round trip: the text from ToString must parse back, which only works if the
        // quotes, backslashes and newline are escaped on output, in keys too.
        var again = (JsonObject)JsonConvert.AnalysisJson(root.ToString());

        Assert.Equal("a\"b\\c\n", again.GetValue("k\"").ToString());
        Assert.Equal("x\"y", again.GetArrayValue("arr")[0].ToString());
    }

    [Fact]
    public void RejectsMalformedText()
    {
        Assert.ThrowsAny<Exception>(() => JsonConvert.AnalysisJson("{\"a\": [1, 2}"));
        // Text left over after a complete value must be rejected, not ignored.
        Assert.ThrowsAny<Exception>(() => JsonConvert.AnalysisJson("{\"a\": 1} tail"));
    }
}

public class LzmaTests
{
    [Fact]
    public void DecompressesAnLzmaStreamWithEndMarker()
    {
        // The expression i * 7 % 251 gives a repeating run of 251 byte values over 50000 bytes, so
        // the data compresses without being trivial.
        var data = Enumerable.Range(0, 50000).Select(i => (byte)(i * 7 % 251)).ToArray();
        var packed = new MemoryStream();
        byte[] props;
        // Passing true makes the encoder write an end marker, so no size is stored. The input for
        // Decompress is the properties header followed by the packed bytes.
        using (var enc = new LzmaStream(new LzmaEncoderProperties(true), false, packed))
        {
            enc.Write(data, 0, data.Length);
            props = enc.Properties;
        }
        var input = props.Concat(packed.ToArray()).ToArray();

        Assert.Equal(data, WebGLUnCompress.Decompress(input));
        // A two-byte input is too short to hold a header and data, so Decompress must throw.
        Assert.ThrowsAny<Exception>(() => WebGLUnCompress.Decompress(new byte[] { 93, 0 }));
    }
}

public class EncryptStreamTests
{
    [Fact]
    public void ReadsBackInOtherChunksWhatWasWrittenInChunks()
    {
        var path = Path.GetTempFileName();
        var key = new byte[] { 1, 2, 3, 4 };
        var text = "0123456789";
        using (var write = new EncryptStream(path, FileMode.Create))
        {
            write.SetEncryptKey(key);
            // The data is written as 3 then 7 bytes and read back as 4 then 6 bytes. The test
            // passes only if the keyed encoding does not depend on where each Write or Read call
            // starts.
            write.Write(System.Text.Encoding.ASCII.GetBytes(text[..3]), 0, 3);
            write.Write(System.Text.Encoding.ASCII.GetBytes(text[3..]), 0, 7);
        }
        var read = new byte[10];
        using (var stream = new EncryptStream(path, FileMode.Open))
        {
            stream.SetEncryptKey(key);
            stream.Read(read, 0, 4);
            stream.Read(read, 4, 6);
        }
        // The temporary file is deleted before the assert, so it is removed even when the assert
        // fails.
        File.Delete(path);

        Assert.Equal(text, System.Text.Encoding.ASCII.GetString(read));
    }
}
