/*
 * Runs cFixIndexArr<string> through one fixed sequence of calls and prints each call's result, so
 * its behaviour can be read from the console output.
 */
using System;
using BRINOFEN.Sys.Core;

namespace BRINOFEN.Sys.Example
{
    /// <summary>
    /// Usage example of cFixIndexArr: prints what each call returns.
    /// </summary>
    class cProgram
    {
        static void Main()
        {
            var arr = new cFixIndexArr<string>(4);
            Console.WriteLine("Add(\"red\")     -> {0}", arr.Add("red"));
            Console.WriteLine("Add(\"green\")   -> {0}", arr.Add("green"));
            Console.WriteLine("Add(\"blue\")    -> {0}", arr.Add("blue"));

            // Removing index 1 twice shows what Remove returns for a slot that has already been
            // removed.
            Console.WriteLine("Remove(1)      -> {0}", arr.Remove(1));
            Console.WriteLine("Remove(1)      -> {0}", arr.Remove(1));
            Console.WriteLine("HasItem(1)     -> {0}", arr.HasItem(1));
            // This shows what Add returns once slot 1 has been removed.
            Console.WriteLine("Add(\"yellow\")  -> {0}", arr.Add("yellow"));

            arr[0] = "black";
            Console.WriteLine("[0] = \"black\"  -> [0] is {0}", arr[0]);
            // Index 5 is past the constructor argument 4, and HasItem(4) and HasItem(5) show how
            // the slots around that write are affected.
            arr[5] = "white";
            Console.WriteLine("[5] = \"white\"  -> HasItem(4) {0}, HasItem(5) {1}", arr.HasItem(4), arr.HasItem(5));
            Console.WriteLine("Count          -> {0}", arr.Count);

            Console.Write("foreach        ->");
            foreach (var s in arr)
                Console.Write(" {0}", s);
            Console.WriteLine();

            // Count is printed after Clear to show what it leaves.
            arr.Clear();
            Console.WriteLine("Clear, Count   -> {0}", arr.Count);
        }
    }
}
