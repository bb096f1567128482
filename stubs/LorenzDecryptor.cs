// Stand-in for the decryptor program that Decryptor.exe embeds as Decryptor.resources.LorenzDecryptor.exe:
// it restores each file's name without the extension, keeping its bytes, and decrypts nothing.
using System;
using System.IO;

namespace LorenzDecryptor
{
    static class Program
    {
        static int Main (string[] args)
        {
            var folder = args[Array.IndexOf (args, "-d") + 1];
            var ext = args[Array.IndexOf (args, "-f") + 1];
            if (!Directory.Exists (folder))
            {
                Console.Error.WriteLine ("Folder not found: " + folder);
                return 2;
            }
            var count = 0;
            foreach (var file in Directory.GetFiles (folder, "*" + ext, SearchOption.AllDirectories))
            {
                var target = file.Substring (0, file.Length - ext.Length);
                File.Copy (file, target, true);
                Console.WriteLine ("Decrypted " + target);
                ++count;
            }
            Console.WriteLine (count + " file(s) decrypted");
            return 0;
        }
    }
}
