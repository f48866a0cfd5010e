// Stand-in for the Windows shell's window list (a COM host this machine lacks), used by
// ProductInstaller.CloseExplorerWindows. No shell windows exist here, so the list is empty.
using System.Collections;
using System.Collections.Generic;

namespace App.Connections
{
    public class ShellWindowCollection : IEnumerable
    {
        private readonly List<ShellWindow> windows = new List<ShellWindow>();

        public IEnumerator GetEnumerator()
        {
            return windows.GetEnumerator();
        }
    }

    public class ShellWindow
    {
        public string FullName { get; set; }

        public string LocationURL { get; set; }

        public void Quit()
        {
        }
    }
}
