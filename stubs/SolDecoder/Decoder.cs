// Replaces SolDecoder, the reader of legacy Flash shared-object (.sol) saves; no such save exists here, so Decode fails as on a missing file.
using System;
using System.IO;

namespace SolDecoder
{
    public class Decoder
    {
        public void Decode(string path, bool unused)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("No Flash save at " + path, path);
            throw new NotSupportedException("Flash shared objects are not decoded: " + path);
        }
    }
}
