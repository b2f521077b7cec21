namespace TelmeVex.AK_ComputerSignature
{
    using System;

    internal class AK_GetComputerSignatureText
    {
        /// <summary>
        /// Builds "identifier &amp;&amp; revision &amp;&amp; count" from three processor
        /// environment variables. The generator and the checker both compare against this exact
        /// text.
        /// </summary>
        internal static bool IsFoundAK_ComputerSignature(out string ComputerSignature)
        {
            ComputerSignature="";

            // A closed gate gives false before the environment is read.
            if(EvsaBex.IsSuccessSignature)
            {
                var index_processorIdentifier="PROCESSOR_IDENTIFIER";
                var index_processorRevision="PROCESSOR_REVISION";
                var index_numberOfProcessors="NUMBER_OF_PROCESSORs";

                try
                {
                    var environmentVariable_processorIdentifier=Environment.GetEnvironmentVariable(index_processorIdentifier);
                    var environmentVariable_processorRevision=Environment.GetEnvironmentVariable(index_processorRevision);
                    var environmentVariable_numberOfProcessors=Environment.GetEnvironmentVariable(index_numberOfProcessors);
                    // If any variable is missing, this returns false with an empty signature, so
                    // no partial text is ever compared.
                    if(environmentVariable_processorIdentifier==null || environmentVariable_processorRevision==null
                        || environmentVariable_numberOfProcessors==null)
                        return false;
                    ComputerSignature=environmentVariable_processorIdentifier + " && "
                        + environmentVariable_processorRevision + " && " + environmentVariable_numberOfProcessors;

                    return true;
                }
                catch
                {
                    return false;
                }//End try_catch.
            }
            else
                return false;
        }//End internal static bool IsFoundAK_ComputerSignature.
    }//End internal class AK_GetComputerSignatureText.
}//End namespace.
