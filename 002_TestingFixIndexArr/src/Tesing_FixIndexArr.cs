/*
 * Exercises cFixIndexArr<int>, an index-addressed container whose Add returns the slot index it
 * filled, through NUnit tests. Init rebuilds the shared field before every test with value
 * index*10 at indices 0 to 99, so each test starts from the same state. The assertions pin down
 * the expected contract: removed slots read as absent and lower Count, freed indices are reused
 * last-freed-first before new ones, the setter can fill free or never-used slots, and enumeration
 * yields only occupied slots in index order. A timing test prints load, access and delete times
 * for List, Dictionary and the array, and UseCase prints a walkthrough.
 */
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using BRINOFEN.Sys.Core;

namespace Testing.FixIndexArr
{
    [TestFixture]
    public class Tesing_FixIndexArr
    {
        /// <summary>
        /// Replaced by Init before every test, so what one test removes, adds or clears never
        /// carries into another.
        /// </summary>
        private cFixIndexArr<int> m_arr;
        [SetUp]
        public void Init()
        {
            // Capacity 100 matches the number of values loaded; adding to an empty array is
            // expected to hand out indices 0 to 99 in order, which TestLoad relies on.
            m_arr = new cFixIndexArr<int>(100);
            for (int i = 0; i < 100; ++i)
                m_arr.Add(i * 10);
        }

        [Test]
        public void TestLoad()
        {
            for (int i = 0; i < 100; i++)
            {
                // With sequential indices, slot i holds i*10, so m_arr[7] must be 70.
                var itm = m_arr[i];
                Assert.AreEqual(itm, i * 10);
                var found = m_arr.HasItem(i);
                Assert.AreEqual(found, true);
            }
        }
        [Test]
        public void TestDelete()
        {
            for (int i = 0; i < 5; ++i)
            {
                // Removes slots 0, 10, 20, 30 and 40; after each one Count must drop by one from
                // 100, giving 99, 98, 97, 96 and 95.
                int index = i * 10;
                m_arr.Remove(index);
                var found = m_arr.HasItem(index);
                Assert.AreEqual(found, false);
                Assert.AreEqual(m_arr.Count, 99 - i);
            }
        }
        [Test]
        public void TestAdd()
        {
            // Count starts at 100 with no free slot, so each Add takes a fresh index, and the
            // returned index is the only handle used to read the value back.
            int iCnt1 = m_arr.Count;
            for (int i = 0; i < 10; i++)
            {
                int value = i * 100;
                int ndx = m_arr.Add(value);
                var found = m_arr.HasItem(ndx);
                Assert.AreEqual(found, true);
                var item = m_arr[ndx];
                Assert.AreEqual(item, value);
                Assert.AreEqual(m_arr.Count, iCnt1 + i + 1);
            }
            
        }
        [Test]
        public void TestSet()
        {
            int iCnt1 = m_arr.Count;
            for (int i = 0; i < 130; i++)
            {
                int value = i * 1001;
                // Covers indices 0 to 129, past the initial capacity of 100; the test expects the
                // setter to accept indices beyond it and mark them present.
                m_arr[i] = value;
                var found = m_arr.HasItem(i);
                Assert.AreEqual(found, true);
                var item = m_arr[i];
                Assert.AreEqual(item, value);
            }
            // Runs downward from 200 to 1, so indices 130 to 200 are first written highest-first
            // while 1 to 129 are overwritten; index 0 is not revisited.
            for (int i = 200; i > 0; --i)
            {
                int value = i * 1001;
                m_arr[i] = value;
                var found = m_arr.HasItem(i);
                Assert.AreEqual(found, true);
                var item = m_arr[i];
                Assert.AreEqual(item, value);
            }   
        }

        [Test]
        public void TestClear()
        {
            int iCnt1 = m_arr.Count;
            // Clear must empty all 100 loaded slots, leaving Count at zero.
            m_arr.Clear();
            Assert.AreEqual(m_arr.Count, 0);
        }

        [Test]
        public void TestEnumeration()
        {
            // Starts from a cleared array so the empty-enumeration check and the index-value pairs
            // below are independent of the SetUp data.
            m_arr.Clear();
            int item;
            //check empty array
            foreach (var i in m_arr)
                //should't enter cycle for the empty array
                Assert.AreEqual(true, false);

            //set items
            for (int i = 0; i < 130; i++)
            {
                int value = i * 1001;
                // Fills slots 0 to 129 of the cleared array through the setter alone, without Add.
                m_arr[i] = value;
            }
            //check that all items are set correctly
            for (int i = 0; i < 130; i++)
            {
                int value = i * 1001;
                var found = m_arr.HasItem(i);
                Assert.AreEqual(found, true);
                var item1 = m_arr[i];
                Assert.AreEqual(item1, value);
            }
            //enumerate values
            int cnt = 0;
            // The n-th value visited is checked against slot cnt, so enumeration must follow index
            // order: slot 0 gives 0, slot 1 gives 1001, slot 2 gives 2002.
            foreach (var j in m_arr)
            {
                item = j;
                int value = cnt * 1001;
                var found = m_arr.HasItem(cnt);
                Assert.AreEqual(found, true);
                var item1 = m_arr[cnt];
                Assert.AreEqual(item1, value);
                cnt++;
            }
            // All 130 slots are occupied, so the 130 values visited must equal Count.
            Assert.AreEqual(cnt, m_arr.Count);
        }

        [Test]
        public void TestEnumerationWithGaps()
        {
            // Freed slots, the first and the last among them, are skipped; the rest come in
            // index order.
            m_arr.Remove(0);
            m_arr.Remove(50);
            m_arr.Remove(99);
            var expected = new List<int>();
            // Expected values run from 10 to 980 in steps of 10 with 500 left out, 97 values in
            // all.
            for (int i = 1; i < 99; ++i)
                if (i != 50)
                    expected.Add(i * 10);
            var values = m_arr.ToList();
            // NUnit compares the two lists element by element, so order matters as well as
            // content.
            Assert.AreEqual(expected, values);
            Assert.AreEqual(m_arr.Count, values.Count);
        }

        [Test]
        public void TestReuseAndRefusal()
        {
            // Frees 10 then 20, bringing Count from 100 to 98.
            m_arr.Remove(10);
            m_arr.Remove(20);
            // A slot that is already free is refused and Count stays as it was.
            Assert.AreEqual(false, m_arr.Remove(10));
            Assert.AreEqual(98, m_arr.Count);
            // The most recently freed index is handed back first.
            Assert.AreEqual(20, m_arr.Add(1));
            // With 20 handed out, the next Add gets 10, the slot freed before it.
            Assert.AreEqual(10, m_arr.Add(2));
        }

        [Test]
        public void TestSetFreeSlot()
        {
            m_arr.Remove(10);
            m_arr.Remove(20);
            m_arr.Remove(30);
            // The free list is 30, 20, 10; setting 20 must splice it out of the middle.
            m_arr[20] = 7;
            // Filling freed slot 20 through the setter counts as an addition, so Count rises from
            // 97 to 98.
            Assert.AreEqual(98, m_arr.Count);
            Assert.AreEqual(7, m_arr[20]);
            // Overwriting an occupied slot leaves Count unchanged.
            m_arr[20] = 8;
            Assert.AreEqual(98, m_arr.Count);
            // The remaining free indices come back as 30 then 10; once none are free, Add takes
            // the next never-used index, 100.
            Assert.AreEqual(30, m_arr.Add(1));
            Assert.AreEqual(10, m_arr.Add(2));
            Assert.AreEqual(100, m_arr.Add(3));
        }

        [Test]
        public void TestPerformance()
        {
            int N = 1000000;
            int M = 1000; //number of operations
            // N / 2 is 500000, the position the List deletions below hit repeatedly.
            int M2 = N / 2; //middle element

            //List<int> performance

            Console.WriteLine(" ");
            Console.WriteLine("------ Testing List<int>----------");


            // Wall-clock timing from DateTime.UtcNow; the figures are only printed, and the
            // asserts check counts, not speed.
            DateTime startTime = DateTime.UtcNow;
            List<int> list = new List<int>(N);
            for (int i = 0; i < N; ++i)
            {
                list.Add(i);
            }
            var stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to load {0} items to List<int>:{1}", N, stop.TotalMilliseconds));
            //Testing access to all item 

            startTime = DateTime.UtcNow; ;
            int item;
            for (int i = 0; i < N; ++i)
            {
                //10 times access for any one item
                item = list[i]; item = list[i];item = list[i];item = list[i];item = list[i];
                item = list[i]; item = list[i];item = list[i];item = list[i];item = list[i];

            }
            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to access {0} items to List<int>:{1}", N * 10, stop.TotalMilliseconds));
            startTime = DateTime.UtcNow; 
            for (int i = 0; i < M; ++i)
            {
                // Removes at the same middle position 1000 times; each call shifts the tail of the
                // list left by one.
                list.RemoveAt(M2);
            }

            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to delete {0} items from List<int>:{1}", M, stop.TotalMilliseconds));
            Assert.AreEqual(list.Count, N - M);

            // From here M equals N and M2 is 0, so the Dictionary and cFixIndexArr deletions below
            // remove every key or index from 0 to N-1 and the expected Count is zero.
            M = N;//to check clear method
            M2 = 0;//low element

            //Dictionary<int, int>
            Console.WriteLine(" ");
            Console.WriteLine("---------- Dictionary<int,int> -----------");


            startTime = DateTime.UtcNow;
            var dic = new Dictionary<int, int>();
            for (int i = 0; i < N; i++)
                dic.Add(i, i);
            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to load {0} items to Dictionary<int,int>:{1}", N, stop.TotalMilliseconds));
            startTime = DateTime.UtcNow;
            for (int i = 0; i < N; ++i)
            {
                //10 times access for any one item
                item = dic[i]; item = dic[i]; item = dic[i]; item = dic[i]; item = dic[i];
                item = dic[i]; item = dic[i]; item = dic[i]; item = dic[i]; item = dic[i];
            }
            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to access {0} items in Dictionary<int,int>: {1}", N * 10, stop.TotalMilliseconds));


            startTime = DateTime.UtcNow;
            for (int i = 0; i < M; ++i)
            {
                dic.Remove(M2 + i);
            }

            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to delete {0} items from Dictionary<int,int>:{1}", M, stop.TotalMilliseconds));
            Assert.AreEqual(dic.Count, N - M);

            //FixArr<T> performance

            Console.WriteLine(" ");
            Console.WriteLine("------------ FixIndexArr<int> ---------");

            startTime = DateTime.UtcNow;
            // Presized to N like the List, so loading adds to an array already sized for all N
            // values.
            cFixIndexArr<int> arr = new cFixIndexArr <int>(N);
            for (int i = 0; i < N; ++i)
            {
                arr.Add(i);
            }
            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to load {0} items to FixIndexArr<int>:{1}", N, stop.TotalMilliseconds));
            startTime = DateTime.UtcNow; ;
            for (int i = 0; i < N; ++i)
            {
                //10 times access for any one item
                item = arr[i]; item = arr[i]; item = arr[i]; item = arr[i]; item = arr[i];
                item = arr[i]; item = arr[i]; item = arr[i]; item = arr[i]; item = arr[i];
            }
            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to access {0} items in FixIndexArr<int>:{1}", N * 10, stop.TotalMilliseconds));

            startTime = DateTime.UtcNow; ;
            // Indexes the storage exposed by RawValues directly, so its timing can be set against
            // the arr[i] loop above.
            var rw = arr.RawValues;
            for (int i = 0; i < N; ++i)
            {
                //10 times access for any one item
                item = rw[i]; item = rw[i]; item = rw[i]; item = rw[i]; item = rw[i];
                item = rw[i]; item = rw[i]; item = rw[i]; item = rw[i]; item = rw[i];
            }
            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to raw access {0} items in FixIndexArr<int>:{1}", N * 10, stop.TotalMilliseconds));


            startTime = DateTime.UtcNow;
            for (int i = 0; i < M; ++i)
            {
                arr.Remove(M2 + i);
            }

            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to delete {0} items from FixIndexArr<int>:{1}", M, stop.TotalMilliseconds));
            Assert.AreEqual(arr.Count, N - M);

            //set items
            arr.Clear();
            // After Clear, the setter writes indices 0 to N-1 with values M2 + i, which is just i
            // since M2 is 0.
            startTime = DateTime.UtcNow;
            for (int i = 0; i < M; ++i)
            {
                arr[i] = M2 + i;
            }
            stop = DateTime.UtcNow - startTime;
            Console.WriteLine(string.Format("ms to set {0} items in FixIndexArr<int>:{1}", N, stop.TotalMilliseconds));

        }
        /// <summary>
        /// Writes values in enumeration order, each followed by a comma and space, with no line
        /// break; UseCase therefore starts each heading with line breaks.
        /// </summary>
        private void PrintArr(cFixIndexArr<int> arr)
        {
            Console.Write("Array : ");
            foreach (var i in arr)
            {
                Console.Write(string.Format("{0}, ", i));
            }
        }
        [Test]
        public void UseCase()
        {
            Console.WriteLine("Create the FixIndexArr of integers with default capacity 10");
            // Capacity 10 matches the ten values loaded at indices 0 to 9.
            cFixIndexArr<int> arr = new cFixIndexArr<int>(10);
            Console.WriteLine("\r\nLoad array: {0,10,20,...90}");
            for (int i = 0; i < 10; ++i)
            {
                //insert some values
               arr.Add(i*10);
            }
            PrintArr(arr);

            Console.WriteLine("\r\n\r\nDelete elements 1, 3, 5, 7, 9");
            arr.Remove(1);
            arr.Remove(3);
            arr.Remove(5);
            arr.Remove(7);
            arr.Remove(9);
            // The odd slots are gone, so this prints 0, 20, 40, 60, 80.
            PrintArr(arr);

            Console.WriteLine("\r\n\r\nAdd element '11', '22', '33', '44', '55', '66', '77'");
            // By the last-freed-first order asserted in TestReuseAndRefusal, 11, 22, 33, 44 and 55
            // fill indices 9, 7, 5, 3 and 1, and 66 and 77 take new indices 10 and 11, past the
            // capacity of 10.
            arr.Add(11);
            arr.Add(22);
            // Keeps the index of 33, 5 by that order, for the replace and delete steps that
            // follow.
            int index = arr.Add(33);
            arr.Add(44);
            arr.Add(55);
            arr.Add(66);
            arr.Add(77);
            PrintArr(arr);

            Console.WriteLine("\r\n\r\nReplacing element 33 by 3333");
            arr[index] = 3333;
            PrintArr(arr);

            Console.WriteLine("\r\n\r\nDelete element 3333 and use it's index for element 4444");
            // Removing and then setting the same index refills the freed slot through the setter,
            // as TestSetFreeSlot checks, so 4444 sits where 3333 was.
            arr.Remove(index);
            arr[index] = 4444;
            PrintArr(arr);
        }



    }
}
