/*
 * Adds and removes a shell verb for a file type under HKEY_CLASSES_ROOT. The verb key's default
 * value holds the menu text, and its command subkey's default value holds the command line.
 */
using Microsoft.Win32;

namespace DalveTro.Models
{
    public static class FileShellExtension
    {
        public static void Register(string fileType, string shellKeyName, string menuText, string menuCommand)
        {
            var shellKey = fileType + @"\shell\" + shellKeyName;

            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(shellKey))
            {
                key?.SetValue(null, menuText);
            }

            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(shellKey + "\\command"))
            {
                key?.SetValue(null, menuCommand);
            }
        }

        public static void UnRegister(string fileType, string shellKeyName)
        {
            var shellKey = fileType + @"\shell\" + shellKeyName;
            // Removes the verb key together with its command subkey, and throws if that key does
            // not exist.
            Registry.ClassesRoot.DeleteSubKeyTree(shellKey);
        }
    }
}
