/*
 * BouncyCastle contracts for key-pair generation, key agreement, DSA signing, signature recovery,
 * and streaming signature and verification calculators. Generators, agreements and DSA instances
 * are prepared with Init before use.
 */
using System.IO;
using BestHTTP.Org.BouncyCastle.Math;

namespace BestHTTP.Org.BouncyCastle.Crypto
{
    public interface IAsymmetricCipherKeyPairGenerator
    {
        void Init(KeyGenerationParameters parameters);
        AsymmetricCipherKeyPair GenerateKeyPair();
    }

    public interface IBasicAgreement
    {
        void Init(ICipherParameters parameters);
        int GetFieldSize();
        BigInteger CalculateAgreement(ICipherParameters pubKey);
    }

    public interface IBlockResult
    {
        byte[] Collect();
        /// <summary>
        /// Writes the result into destination from offset and returns an int, while the other
        /// overload returns a new array.
        /// </summary>
        int Collect(byte[] destination, int offset);
    }

    public interface IDsa
    {
        string AlgorithmName { get; }
        /// <summary>
        /// forSigning switches the same instance between signing and verifying.
        /// </summary>
        void Init(bool forSigning, ICipherParameters parameters);
        BigInteger[] GenerateSignature(byte[] message);
        /// <summary>
        /// The signature is passed as its two BigInteger parts, r and s, in the order
        /// GenerateSignature returns them.
        /// </summary>
        bool VerifySignature(byte[] message, BigInteger r, BigInteger s);
    }

    public interface ISignatureFactory
    {
        object AlgorithmDetails { get; }
        IStreamCalculator CreateCalculator();
    }

    public interface ISignerWithRecovery : ISigner
    {
        bool HasFullMessage();
        byte[] GetRecoveredMessage();
        void UpdateWithRecoveredMessage(byte[] signature);
    }

    /// <summary>
    /// Data is written to Stream, and then GetResult returns the computed result as an object.
    /// </summary>
    public interface IStreamCalculator
    {
        Stream Stream { get; }
        object GetResult();
    }

    public interface IVerifier
    {
        bool IsVerified(byte[] data);
        /// <summary>
        /// This overload checks length bytes of source, starting at off.
        /// </summary>
        bool IsVerified(byte[] source, int off, int length);
    }

    public interface IVerifierFactory
    {
        object AlgorithmDetails { get; }
        IStreamCalculator CreateCalculator();
    }
}
