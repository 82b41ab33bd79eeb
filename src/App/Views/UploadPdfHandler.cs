/*
 * Accepts a multipart upload whose first part is a text code and whose second part is a PDF. It
 * validates and transforms the code, then checks the second part's declared media type. It writes
 * the PDF to a temporary file, passes the file and the code to the content service's import, and
 * deletes the file. The response dictionary's success flag starts false and becomes true only
 * after all of these steps; any exception yields a failure message instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace App.Views
{
    internal class UploadPdfHandler : Svg.Elements.ApiActionBase
    {
        public UploadPdfHandler(ApiRequestHandler usc) : base(usc) { }
        public override Dictionary<string, object> BuildResult()
        {
            Dictionary<string, object> response =
                new Dictionary<string, object>();

            // Setting success to false up front means every early return and the catch path report
            // failure without setting the flag again.
            response[Support.StringTable.GetSuccessKey()] = false;
            string mergedRequest;

            try
            {
                // The .Result calls block until the asynchronous reads finish. Parts are addressed
                // by position, so part 0 must be the code and part 1 the file; a request with
                // fewer parts throws and ends in the catch.
                MultipartMemoryStreamProvider provider
                    = UploadRequestStore.GetRequest().Content.ReadAsMultipartAsync().Result;
                
                mergedRequest = provider.Contents[0].
                    ReadAsStringAsync().Result;

                Alerts.FieldValidator efile = Alerts.FieldValidator.CreateContentCode(Support.StringTable.GetContentCodeLabel(), false);
                if (!efile.Validate(mergedRequest))
                {
                    response[Support.StringTable.GetString50()] = efile.ErrorMessage;
                    return response;
                }
                else
                {
                    // Every later step, including the import, uses the transformed value rather
                    // than the raw text.
                    mergedRequest = efile.ApplyTransforms(mergedRequest);
                }

                // Only the declared Content-Type header is compared, as an exact string match, and
                // the bytes are not inspected. A missing header throws and ends in the catch.
                if (!provider.Contents[1].Headers.ContentType.
                    MediaType.Equals(Support.StringTable.GetPdfMediaType()))
                {
                    response[Support.StringTable.GetString50()] = Support.StringTable.GetInvalidFileTypeMessage();
                    return response;
                }

                App.Services.ContentStore go = App.Services.ServiceLocator.GetApiService();
                // The extension is appended to the path GetTempFileName returns, and that extended
                // path is the one written, imported and deleted below.
                string mergedFile = Path.GetTempFileName() + Support.StringTable.GetPdfExtension();

                using (Stream stream = provider.Contents[1].ReadAsStreamAsync().Result)
                {
                    using (FileStream fs = File.Create(mergedFile))
                    {
                        // Rewinding before the copy writes the whole part even if something has
                        // already moved the stream's position.
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.CopyTo(fs);
                    }
                }

                // The temporary file has to exist until the import returns, so the deletion comes
                // after this call.
                go.ImportContent(mergedFile, mergedRequest);

                if (File.Exists(mergedFile))
                {
                    File.Delete(mergedFile);
                }

                response[Support.StringTable.GetString50()] = Support.StringTable.GetUploadSuccessMessage();
                response[Support.StringTable.GetSuccessKey()] = true;

                return response;
            }
            catch (Exception)
            {
                // Any exception above, such as a missing part or header or a failed read, write or
                // import, ends here with a generic failure message and success still false.
                response[Support.StringTable.GetString50()] = Support.StringTable.GetUploadFailedMessage();
                return response;
            }
        }
    }
}
