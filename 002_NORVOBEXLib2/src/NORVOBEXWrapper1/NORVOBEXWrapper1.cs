/*
 * Runs a whole packing job from one GALRALIXFileArgs value and returns 0 on success or 1 on
 * failure, keeping the failure text in ErrorMessage and printing it. It resolves relative output
 * and source paths against the program directory, queues only files whose type is recognised,
 * calls Sync, and mails the result when requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NORVOBEXLib2;
using util;
namespace NORVOBEXLib2.NORVOBEXWrapper1
{
    public class NORVOBEXWrapper1
    {
        public static String ErrorMessage { get; set; }

        /// <summary>
        /// ufa is a copy, so forcing Version to 19 and resolving OutputFile do not change the
        /// caller's value.
        /// </summary>
        public static int GenNORVOBEXFile(GALRALIXFileArgs ufa)
        {
            ufa.Version = 19;
            if (ufa.Files.Length == 0)
            {
                ErrorMessage = "没有指定文件";
                Console.WriteLine(ErrorMessage);
                return 1;
            }
            if (!PathHelper.IsAbsolutePath(ufa.OutputFile))
            {
                ufa.OutputFile = PathHelper.GetAbsolutePath(ProgramHelper.ProgramDirectory, ufa.OutputFile);
            }
            GALRALIXFileWriter galralixWriter = new GALRALIXFileWriter();

            try
            {
                // Create also queues ufa.Files under their bare names; ClearFiles drops those so
                // that only the resolved, checked paths below are packed.
                galralixWriter.Create(ufa);
                galralixWriter.ClearFiles();
                String[] files = ufa.Files;
                List<String> tempFiles = new List<string>();
                foreach (String f in files)
                {
                    String f1 = f;
                    // Paths starting with '.' are left relative and resolve against the current
                    // directory when they are opened.
                    if (!PathHelper.IsAbsolutePath(f) && !f.StartsWith("."))
                    {
                        f1 = PathHelper.GetAbsolutePath(ProgramHelper.ProgramDirectory, f);
                    }
                    Console.WriteLine("Add file:" + f1);
                    if (!File.Exists(f1))
                    {
                        throw new FileNotFoundException("没有找到文件" + f1, f1);
                    }

                    NORVOBEXFileTypes ft = FileTypesHelper.GetFileType(f1);
                    // Unrecognised file types are skipped with a message instead of failing the
                    // job.
                    if (ft == NORVOBEXFileTypes.None)
                    {
                        Console.WriteLine("[Error] Bad file format:" + f1);
                    }
                    else
                    {
                        // The full path is used as the record name as well.
                        galralixWriter.AddFile(f1, f1);
                    }
                }
                Console.WriteLine("Sync...");
                galralixWriter.Sync();
                if (ufa.NeedMailOut)
                {
                    galralixWriter.SendMailOut(ufa.MailReceivers);
                }
                galralixWriter.CloseFile();
                foreach (String f in tempFiles)
                {
                    File.Delete(f);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                ErrorMessage = ex.Message;
                return 1;
            }

            Console.WriteLine("Finished!");

            return 0;
        }
    }
}
