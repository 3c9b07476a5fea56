/*
 * Shared HTTP client types: request callbacks, method and protocol kinds, retry causes and a
 * connection-recycled delegate.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);

    /// <summary>
    /// Byte-backed, so each method takes one byte. Get is 0.
    /// </summary>
    public enum HTTPMethods : byte
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
    }

    public interface IProtocol
    {
        bool IsClosed { get; }
        void HandleEvents();
    }

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);
    /// <summary>
    /// The only callback with a bool result. It receives the original request, the response and the
    /// target Uri.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);
    /// <summary>
    /// Download counts are int, while upload progress uses long.
    /// </summary>
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);
    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    /// <summary>
    /// None is 0, the value of an unset field.
    /// </summary>
    internal enum RetryCauses
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate,
    }

    public enum SupportedProtocols
    {
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents,
    }
}
