// Example of NORVOBEXLib2: packs the files named after the output path into a .galralix with a
// password, a watermark, an owner, a week's reading window and three openings.
//   mono NORVOBEXLib2Example.exe out.galralix a.pdf b.jpg
using System;
using System.IO;
using System.Linq;
using NORVOBEXLib2;
using NORVOBEXLib2.NORVOBEXWrapper1;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: NORVOBEXLib2Example.exe OUTPUT" + GALRALIXFileWriter.OUTPUT_FILE_Extension + " FILE...");
            return 2;
        }
        var options = new GALRALIXFileArgs
        {
            // the library takes relative paths from its own folder; here they are from the current one
            OutputFile = Path.GetFullPath(args[0]),
            Files = args.Skip(1).Select(Path.GetFullPath).ToArray(),
            HasPassword = true,
            Password = "123456",
            HasWaterMark = true,
            WaterMark = "example",
            OwerSign = "example owner",
            HasDateTimeLimit = true,
            StartTime = DateTime.Now.AddMinutes(-1),
            TillTime = DateTime.Now.AddDays(7),
            HasOpenNumLimit = true,
            OpenNumber = 3,
            IsReadOnly = true
        };
        int result = NORVOBEXWrapper1.GenNORVOBEXFile(options);
        Console.WriteLine(result == 0 ? "written: " + args[0] : "failed: " + NORVOBEXWrapper1.ErrorMessage);
        return result;
    }
}
