/*
 * Hashes a string's UTF-8 bytes with the chosen algorithm and returns the digest as uppercase
 * hexadecimal text.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;


public class HashHelper {
    public enum HashType {MD5, SHA1, SHA256, SHA512};
    public static string ReturnHash(string _myInput, HashType _myHashType) {
        // Stays empty if the enum value matches no case, and the method then returns an empty
        // string.
        byte[] _myHash = new byte[0];
        switch (_myHashType)
        {
            case HashType.MD5:
                using (HashAlgorithm algorithm = MD5.Create()) _myHash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(_myInput));            
                break;
            case HashType.SHA1:
                using (HashAlgorithm algorithm = SHA1.Create()) _myHash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(_myInput));
                break;
            case HashType.SHA256:
                using (HashAlgorithm algorithm = SHA256.Create()) _myHash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(_myInput));
                break;
            case HashType.SHA512:
                using (HashAlgorithm algorithm = SHA512.Create()) _myHash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(_myInput));
                break;
        }

        // StringBuilder Capacity is 128, because 512 bits / 8 bits in byte * 2 symbols for byte 
        StringBuilder _myResult = new StringBuilder(128);
        foreach (byte _myByte in _myHash)
        {
            // X2 gives two uppercase, zero-padded hex digits per byte, so a 16-byte MD5 digest
            // becomes 32 characters and a 64-byte SHA512 digest becomes 128.
            _myResult.Append(_myByte.ToString("X2"));
        }

        return _myResult.ToString();
    }
}
