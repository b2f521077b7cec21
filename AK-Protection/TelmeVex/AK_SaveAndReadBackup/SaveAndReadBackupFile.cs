/*
 * Stores one object under a fixed key in a .resources file, and reads it back as AllSafePrograms.
 * Writing replaces the whole file. Reading walks the entries until the key matches with a value of
 * that type. Both methods report failure by returning false and never throw.
 */
using TelmeVex.SafePrograms;
using System.Resources;
using System.IO;

namespace TelmeVex.AK_SaveAndReadBackup
{
   public class SaveAndReadBackupFile
   {
       /// <summary>
       /// Both methods use this key to write and to find the entry, so files written under another
       /// key are not found.
       /// </summary>
       private string ProcessKey = "SafeProcess";

       public SaveAndReadBackupFile()
       {
       }

       public bool IsSaveInstanceInResource(string fileName, object instanceToSave)
       {
           // The file is opened here, so that it is closed even when writing fails: a failed
           // ResourceWriter does not close its file.
           FileStream stream = null;
           try
           {
               // FileMode.Create truncates any existing file, and FileShare.None blocks other
               // openers while writing.
               stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
               IResourceWriter resourceWriter = new ResourceWriter(stream);
               resourceWriter.AddResource(ProcessKey, instanceToSave);
               // Close generates the resource data into the stream and closes it, so true is
               // returned only after that succeeds.
               resourceWriter.Close();
           
               return true;
           }
           catch
           {
               if (stream != null)
                   stream.Close();
               return false;
           }
       }

       public bool IsReadProcessingFile(string fileName, out AllSafePrograms myAllProcessInfo)
       {
           // The out value stays null on every path that returns false.
           myAllProcessInfo = null;

           IResourceReader resourceReader = null;

           try
           {
               if (!File.Exists(fileName))
                   return false;
           }
           catch
           {
               return false;
           }

           try
           {
               resourceReader = new ResourceReader(fileName);
               System.Collections.IDictionaryEnumerator files = resourceReader.GetEnumerator();

               while (files.MoveNext())
               {
                   // Entries with other keys, or with this key but another value type, are
                   // skipped; the first match ends the search.
                   if (files.Key.ToString() == ProcessKey)
                   {
                       if (files.Value is AllSafePrograms)
                       {
                           myAllProcessInfo = (AllSafePrograms)files.Value;

                           resourceReader.Close();

                           return true;
                       }
                   }
               }
           }
           catch
           {
           }

           // This is reached when nothing matched or reading threw, and the reader is closed only
           // if it was created.
           if (resourceReader != null)
               resourceReader.Close();

           return false;
       }

   }
}
