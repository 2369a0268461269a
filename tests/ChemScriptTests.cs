/*
 * Checks the ChemScript wrapper classes: periodic table lookup by atomic number and by symbol, the
 * boolean flags of NormOptions and their text form, native printing to standard output, and
 * behaviour after Dispose. Element identity is compared through the native handle inside each
 * wrapper rather than by managed reference.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using LanveTec.ChemScript17;
using Xunit;

namespace Tests
{
    public class ChemScriptTests
    {
        /// <summary>
        /// Reads the private swigCPtr handle that ChemScriptBase holds for its native object.
        /// </summary>
        static IntPtr NativePointer(ChemScriptBase wrapper)
        {
            var field = typeof(ChemScriptBase).GetField("swigCPtr", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((HandleRef)field.GetValue(wrapper)).Handle;
        }

        [Fact]
        public void ElementsAreFoundByNumberAndBySymbol()
        {
            // Valid atomic numbers run from 1 to ElementCount; 0 and count + 1 both give null.
            int count = PeriodicTable.ElementCount();
            Assert.True(count > 100);
            Assert.NotNull(PeriodicTable.GetElement(1));
            Assert.NotNull(PeriodicTable.GetElement(count));
            Assert.Null(PeriodicTable.GetElement(0));
            Assert.Null(PeriodicTable.GetElement(count + 1));
            Assert.Equal(NativePointer(PeriodicTable.GetElement(6)), NativePointer(PeriodicTable.GetElement("C")));
            Assert.Equal(NativePointer(PeriodicTable.GetElement(26)), NativePointer(PeriodicTable.GetElement("Fe")));
            Assert.Null(PeriodicTable.GetElement("Xx"));
        }

        [Fact]
        public void EachFlagIsSetAndReadBackOnItsOwn()
        {
            var flags = typeof(NormOptions).GetProperties().Where(p => p.PropertyType == typeof(bool)).ToList();
            // Exactly 34 boolean properties are expected, so adding or removing a flag fails this
            // test until the count is updated.
            Assert.Equal(34, flags.Count);
            using (var options = new NormOptions())
            {
                foreach (var flag in flags)
                {
                    flag.SetValue(options, true);
                    // After one flag is set, it is the only one that reads true.
                    Assert.Equal(new[] { flag.Name }, flags.Where(f => (bool)f.GetValue(options)).Select(f => f.Name));
                    // ToString lists each set flag as "Name = true" on its own line.
                    Assert.Contains(flag.Name + " = true\n", options.ToString());
                    flag.SetValue(options, false);
                    Assert.False((bool)flag.GetValue(options));
                }
            }
        }

        /// <summary>
        /// libc calls used to redirect file descriptor 1 itself, since Console.SetOut replaces only
        /// the managed writer and not native output.
        /// </summary>
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int open(string path, int flags, int mode);
        [DllImport("libc")] static extern int close(int fd);

        [Fact]
        public void ListPrintsTheOptionsToStandardOutput()
        {
            string path = Path.GetTempFileName();
            using (var options = new NormOptions { Azide = true })
            {
                // Keeps a copy of the real standard output so it can be restored.
                int saved = dup(1), file = open(path, 1 | 64 | 512, 384); // O_WRONLY | O_CREAT | O_TRUNC, 0600
                // Points descriptor 1 at the temporary file for the duration of List.
                dup2(file, 1);
                try { options.List(); }
                finally { dup2(saved, 1); close(file); close(saved); }
                // List prints exactly the text that ToString returns.
                Assert.Equal(options.ToString(), File.ReadAllText(path));
                Assert.Contains("Azide = true\n", File.ReadAllText(path));
            }
            File.Delete(path);
        }

        [Fact]
        public void DisposeTwiceIsHarmlessAndLaterUseThrows()
        {
            var options = new NormOptions();
            options.Dispose();
            // A second Dispose does not throw.
            options.Dispose();
            // After Dispose, property reads and ToString throw ArgumentNullException, as does a
            // null symbol lookup. The periodic table itself stays usable.
            Assert.Throws<ArgumentNullException>(() => options.Thiazole);
            Assert.Throws<ArgumentNullException>(() => options.ToString());
            Assert.Throws<ArgumentNullException>(() => PeriodicTable.GetElement(null));
            Assert.Null(PeriodicTable.GetElement("Xx"));
        }
    }
}
