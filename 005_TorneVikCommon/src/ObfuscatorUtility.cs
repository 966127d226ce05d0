using System.Collections.Generic;
using System;

namespace TorneVik.Common
{
    /// <summary>
    /// Encapsulates logic for common obfucation methods.
    /// </summary>
    public static class ObfuscatorUtility
    {
        #region Properties
        /// <summary>
        /// The integer value necessary for xor'ing with each obfuscated byte.
        /// </summary>
        private const byte OrValue = 0x45;
        #endregion

        #region Obfuscate Members
        /// <summary>
        /// Obfuscate array.
        /// </summary>
        /// <param name="array">The array to obfuscate</param>
        /// <param name="offset">The offset to start of obfuscation</param>
        /// <param name="count">The number of bytes to obfuscate</param>
        public static void Obfuscate(IList<byte> array, int offset, int count)
        {
            // Iterate each byte starting at offset.
            for (int index = offset; index < offset + count; index++)
            {
                // Perform obfuscation.
                array[index] = (byte)(array[index] ^ OrValue);
            }
        }
        /// <summary>
        /// Obfuscate array.
        /// </summary>
        /// <param name="array">The array to obfuscate</param>
        /// <param name="offset">The offset to start of obfuscation</param>
        /// <param name="count">The number of bytes to obfuscate</param>
        public static void Obfuscate(byte[] array, int offset, int count)
        {
            // Iterate each byte starting at offset.
            for (int index = offset; index < offset + count; index++)
            {
                // Perform obfuscation.
                array[index] = (byte)(array[index] ^ OrValue);
            }
        }
        /// <summary>
        /// Obfuscate byte.
        /// </summary>
        /// <param name="value">The byte value to obfuscate</param>
        /// <returns>The byte value after being obfuscated</returns>
        public static byte Obfuscate(byte value)
        {
            // Obfuscate value.
            return (byte)(value ^ OrValue);
        }
        /// <summary>
        /// Obfuscate value.
        /// </summary>
        /// <param name="value">The value to obfuscate</param>
        /// <returns>The obfuscated value before being serialized</returns>
        public static double ObfuscateValue(int value)
        {
            // Obfuscate value.
            double random = CommonServiceFactory.GetService<IRandom>().Random.NextDouble();
            // The random fraction lies in [0, 1) and takes the sign of the input, so truncating
            // toward zero removes it again. Example: 10 ^ 0x45 = 79, sent as about 79.37; 79 ^
            // 0x45 = 10. For negative inputs the xor result is also negative, so the sign rule
            // keeps the fraction on the truncated side.
            return (OrValue ^ value) + (value < 0 ? -1d * random : random);
        }
        /// <summary>
        /// Unobfuscate value.
        /// </summary>
        /// <param name="value">The value to unobfuscate</param>
        /// <returns>The unobfuscated value after being deserialized</returns>
        public static int UnobfuscateValue(double value)
        {
            // Unobfuscate value.
            return (int)OrValue ^ (int)value;
        }
        #endregion
    }
}
