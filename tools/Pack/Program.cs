// Build tool: Pack.exe FOLDER PACKAGE packs FOLDER (its sub-folders become the package's top-level
// folders) into the resource package PACKAGE, through L.BrineLor.FilePackage.FilePackage.
using System;
using System.Threading;
using L.BrineLor.FilePackage;

static class Pack
{
    static int Main(string[] args)
    {
        ManualResetEvent done = new ManualResetEvent(false);
        string error = null;
        FilePackage fp = new FilePackage(args[0], args[1]);
        fp.PackageComplete += (count, length) => { Console.WriteLine("Packed " + count + " files, " + length + " bytes"); done.Set(); };
        fp.PackageError += e => { error = e; done.Set(); };
        fp.Start();
        done.WaitOne();
        if (error != null)
        {
            Console.Error.WriteLine("Pack: " + error);
            return 1;
        }
        return 0;
    }
}
