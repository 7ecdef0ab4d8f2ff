/*
 * Packs any serializable object into a GZip-compressed BinaryFormatter byte array and unpacks such
 * arrays back into objects. ToByteArray and ToObject mirror each other, and bytes from one are
 * meant to be read by the other. An empty array stands for null in both directions.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace Agent2GO.Droid
{
    public class DeCompression
    {
        public static Object ToObject(byte[] byteArray)
        {
            Object retVal = null;
            // A null array throws here when Length is read. An empty array is what ToByteArray
            // produces for null.
            if (byteArray.Length == 0)
            {
                return null;
            }

            using (MemoryStream compressedMs = new MemoryStream(byteArray))
            {
                using (MemoryStream decompressedMs = new MemoryStream())
                {
                    byteArray = null;
                    using (GZipStream gzs = new GZipStream(compressedMs, CompressionMode.Decompress))
                    {
                        byte[] data = new byte[0x800];
                        int read;

                        // Decompresses in fixed-size chunks until Read returns 0, because the
                        // uncompressed length is not stored up front.
                        while ((read = gzs.Read(data, 0, data.Length)) > 0)
                        {
                            decompressedMs.Write(data, 0, read);
                        }

                        data = null;
                        compressedMs.Close();
                        gzs.Close();

                        // Rewinds the filled stream so Deserialize starts at the first byte
                        // instead of the end.
                        decompressedMs.Position = 0;
                        
                        BinaryFormatter bf = new BinaryFormatter();
                        retVal = bf.Deserialize(decompressedMs);

                        gzs.Dispose();
                    }
                    compressedMs.Dispose();
                    decompressedMs.Dispose();
                }
            }
            byteArray = null;
            System.GC.Collect();
            return retVal;
        }

        public static byte[] ToByteArray(Object o)
        {
            if (o == null)
            {
                return new byte[0];
            }

            using (MemoryStream compressedMs = new MemoryStream())
            {
                using (GZipStream gzs = new GZipStream(compressedMs, CompressionMode.Compress))
                {
                    using (MemoryStream serializedMs = new MemoryStream()) 
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Serialize(serializedMs, o);

                        serializedMs.Position = 0;

                        byte[] rawData = serializedMs.ToArray();

                        gzs.Write(rawData, 0, rawData.Length);
                        // Closing the GZip stream writes its final block and footer, so reading
                        // compressedMs before this would give an incomplete archive. ToArray still
                        // works on a MemoryStream after it is closed.
                        gzs.Close();

                        return compressedMs.ToArray();
                    }                
                }
            }
        }
    }
}
