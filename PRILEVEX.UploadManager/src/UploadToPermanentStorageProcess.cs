using System.Linq;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema.Types;
using File = PRILEVEX.DataLayer.Schema.File;

namespace PRILEVEX.UploadManager
{
    partial class UploadToPermanentStorageProcess
    {
        /// <summary>
        /// Runs for the file just stored, which gets its completed state only after this stage returns: once every
        /// file of the transfer is Available and the others are stored too, the transfer becomes Available and the
        /// sender gets the success notice if the transfer asks for it (the failure notice is sent by the base class).
        /// </summary>
        private void MarkFilesTransferAsAvailableAndSendNotificationIfAllFilesWereProcessed(File file)
        {
            var transfer = file.FilesTransfer;
            if (transfer.GetAllFiles().Any(other => other.AvailabilityState != AvailabilityState.Available
                || (other.Id != file.Id && other.ProcessingState != ProcessingState.UploadToPermanentStorageCompleted)))
            {
                return;
            }

            transfer.AvailabilityState = AvailabilityState.Available;
            transfer.Update();

            if (transfer.UploadSuccess.ToBool())
            {
                MftEmailSender.SendUploadSuccessNotice(transfer, transfer.Provider.ConfigProvider.GetSmtpConfig());
            }
        }
    }
}
