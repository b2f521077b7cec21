namespace TelmeVex.AK_CheckSignatureFiles
{
    using System.IO;

    internal class AK_RuseFilesInfo
    {
        /// <summary>
        /// Every path must exist, otherwise this returns false with an empty signature. Any
        /// exception also gives false.
        /// </summary>
        internal static bool IsFound_RuseFilesSignature(string[] ruseFilesPaths, out string ruseFilesSignature)
        {
            ruseFilesSignature="";

            try
            {
                var fileInfos=new FileInfo[ruseFilesPaths.Length];

                for(int i=0; i<ruseFilesPaths.Length; i++)
                {
                    if(!File.Exists(ruseFilesPaths[i]))
                        return false;

                    fileInfos[i]=new FileInfo(ruseFilesPaths[i]);
                }//End for(int i=0; i<ruseFilesPaths.Length; i++)

                // Bubble sort by creation time, ascending, so the signature does not depend on the
                // order the paths were listed in. Files with equal times keep their input order.
                bool flag=true;
                while(flag)
                {
                    flag=false;
                    for(int i=0; i<fileInfos.Length - 1; i++)
                        if(fileInfos[i].CreationTime>fileInfos[i + 1].CreationTime)
                        {
                            var fileinfo1=fileInfos[i];
                            var fileinfo2=fileInfos[i + 1];
                            fileInfos[i]=fileinfo2;
                            fileInfos[i + 1]=fileinfo1;
                            flag=true;
                        }//End if(fileInfos[i].CreationTime>fileInfos[i + 1].CreationTime).
                }//End while(flag).

                ruseFilesSignature=CompileData(fileInfos);
                return true;
            }
            catch
            {
                return false;
            }
        }//End internal static bool IsFound_RuseFilesSignature

        /// <summary>
        /// Concatenates the name without extension, then month, day, hour, minute, second and
        /// millisecond, unpadded and without the year. A file "ab" created 5 March 14:07:09.250
        /// yields "ab351479250".
        /// </summary>
        private static string CompileData(FileInfo[] filesInfo)
        {
            string text="";
            foreach(FileInfo fileInfo in filesInfo)
            {
                text+=Path.GetFileNameWithoutExtension(fileInfo.Name);

                text+=fileInfo.CreationTime.Month.ToString();
                text+=fileInfo.CreationTime.Day.ToString();
                text+=fileInfo.CreationTime.Hour.ToString();
                text+=fileInfo.CreationTime.Minute.ToString();
                text+=fileInfo.CreationTime.Second.ToString();
                text+=fileInfo.CreationTime.Millisecond.ToString();
            }
            return text;
        }//End private static string CompileData.
    }//End internal class AK_RuseFilesInfo.
}//End namespace.
