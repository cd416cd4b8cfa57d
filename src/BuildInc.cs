using System;
using System.IO;

namespace BuildInc {
    class BuildInc {
        static void Main(string[] args) {
            // Reads the whole header into memory so a single line can be replaced in place and all
            // lines written back in their original order.
            string[] content = System.IO.File.ReadAllLines(@"Q:\Work\SxFX3\FX3\Firmware\SxFX3\version.h");
            int index;
            int counter = 0;
            string tempsubmajor = "";
            string tempsubbuild = "";
            string oldbuild = "";
            bool found = false;


            foreach (string line in content) {
                //Get Major
                if (line.Contains("MAJOR_VERSION ")) {    // Has the string "MAJOR_VERSION " in it?
                    index = line.LastIndexOf("MAJOR_VERSION ");         // Get the last position of that string
                    if (index >= 0) {                   // If it actually get a hit, take the text after it
                        // 14 is the length of "MAJOR_VERSION ", so this takes the text after the
                        // name; the last character is then dropped.
                        tempsubmajor = line.Substring(index + 14);
                        index = tempsubmajor.Length - 1;
                        tempsubmajor = tempsubmajor.Remove(index, 1);
                    }
                }

                if (line.Contains("MINOR_VERSION ")) {    // Has the string "MINOR_VERSION " in it?
                    index = line.LastIndexOf("MINOR_VERSION ");         // Get the last position of that string
                        // Appends to the major text, so a major line must come before the minor
                        // line for "major.minor" to form.
                        tempsubmajor = tempsubmajor+ "."+line.Substring(index+14);
                    index = tempsubmajor.Length - 1;
                    tempsubmajor = tempsubmajor.Remove(index, 1);
                }

                if (line.Contains("BUILD_VERSION ")) {    // Has the string "BUILD_VERSION " in it?
                    index = line.LastIndexOf("BUILD_VERSION ");         // Get the last position of that string
                    if (index >= 0) {                   // If it actually get a hit, take the text after it
                        tempsubbuild = line.Substring(index + 14);
                        // The number is the digits after any spaces; a comment or other text after
                        // them stays. With no digits there, this conversion throws.
                        int length = tempsubbuild.Length - tempsubbuild.TrimStart().Length;
                        while (length < tempsubbuild.Length && Char.IsDigit(tempsubbuild[length])) length++;
                        tempsubbuild = tempsubbuild.Substring(0, length);
                        oldbuild = tempsubbuild;
                        int i = Convert.ToInt32(tempsubbuild);  // Convert the string to integer
                        i++;                                    // Increment it
                        string str = i.ToString();                  // Convert the int back to string
                        // Replaces only the spaces and number after the name; the rest of the line stays.
                        content[counter] = line.Remove(index + 14, oldbuild.Length).Insert(index + 14, str);
                        found = true;
                        // Stops at the first build line, so counter still points at the line that
                        // was changed.
                        break;
                    }
                }

                counter++;
            }

            if (found) {
                System.IO.File.WriteAllLines(@"Q:\Work\SxFX3\FX3\Firmware\SxFX3\version.h", content);
            }
        }
    }
}
