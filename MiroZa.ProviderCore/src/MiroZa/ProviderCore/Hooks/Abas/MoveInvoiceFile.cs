using MiroZa.ProviderCore.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace MiroZa.ProviderCore.Hooks.Abas
{
    /// <summary>
    /// Post-sync hook for moving invoices.
    /// Constructor does several checks: whether target directory exists, and the current permissions of the directory.
    /// Create this object where you instantiate the ERP backend.
    /// </summary>
    public class MoveInvoiceFile : IPostSyncHook
    {
        /// <summary>
        /// The ERP backend used for this hook instance.
        /// </summary>
        public DataConverter.ConverterBase DataSource { get; private set; }

        /// <summary>
        /// Calculated target directory.
        /// </summary>
        private string targetDirectory;

        /// <summary>
        /// Constructor.
        /// Create this object where you instantiate the ERP backend.
        /// </summary>
        public MoveInvoiceFile(DataConverter.ConverterBase dataSource)
        {
            // The target folder is the "Sent-Invoices" subfolder of the source folder, so moved
            // files stay beside their exports.
            DataSource = dataSource;
            if (DataSource.BaseDirectory != null && DataSource.BaseDirectory.Length > 0)
            {
                // targetDirectory stays null when BaseDirectory is empty. In that case the
                // permission check and Directory.Exists below run with an empty or null path.
                targetDirectory = Path.Combine(
                    DataSource.BaseDirectory, "Sent-Invoices");
            }
            // This check runs after the path is built, so a null BaseDirectory is rejected here
            // rather than inside Path.Combine.
            if (dataSource.BaseDirectory == null)
            {
                throw new InvalidOperationException("BaseDirectory is null!");
            }
            // The permission check reads the ACL of the base folder, not of the Sent-Invoices
            // subfolder that is created afterwards.
            if (!CheckPermissions(dataSource.BaseDirectory))
            {
                throw new UnauthorizedAccessException(
                    "The application does not have rights to write the " + targetDirectory + 
                    " to move sent invoices. Please set the right permissions and restart the application.");
            }
            // The folder is created only after the write check passes, so no folder is left behind
            // when the constructor throws.
            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }
        }

        /// <summary>
        /// Checks if the access rules of a directory allow writing files.
        /// </summary>
        private bool CheckPermissions(string directory)
        {
            // This stays false when no rule grants Write, so a folder without explicit rules
            // counts as not writable.
            bool allowed = false;
            DirectorySecurity security = Directory.GetAccessControl(directory);
            if (security == null) return false;
            // Inherited rules are included. Identities come back as SIDs, so no account-name
            // lookup is needed.
            var access = security.GetAccessRules(true, true, typeof(SecurityIdentifier));
            if (access == null) return false;
            var identity = WindowsIdentity.GetCurrent();
            foreach (FileSystemAccessRule rule in access)
            {
                // Only rules for the running account or one of its groups apply to this process.
                if (rule.IdentityReference != identity.User && !identity.Groups.Contains(rule.IdentityReference))
                    continue;

                // A rule counts only if it covers every Write bit. Rules with partial write rights
                // are ignored.
                if ((FileSystemRights.Write & rule.FileSystemRights) != FileSystemRights.Write)
                    continue;

                // A matching Deny rule decides at once, so it wins over any Allow rule whatever
                // their order.
                if (rule.AccessControlType == AccessControlType.Allow)
                    allowed = true;
                else
                    return false;

            }
            return allowed;
        }

        /// <summary>
        /// Runs post-sync callback. Moves the files of invoices with DONE status to the target directory.
        /// </summary>
        public void Callback(List<Transaction> transactions)
        {
            foreach (var transaction in transactions)
            {
                foreach (var invoice in transaction.Invoices)
                {
                    // Only invoices the authority reports as DONE are archived. Files for
                    // RECEIVED, aborted or other states stay in place so they can be reprocessed.
                    if (invoice.Status == Nav.Gov.Hu.OSA
                    .InvoiceStatusType.DONE)
                    {
                        // The file name is rebuilt from the invoice number and must match the
                        // export name "INVOICE<number>.csv" found by GetInvoiceFiles.
                        var fileName = "INVOICE" + invoice.InvoiceNumber + ".csv";
                        var source = DataSource.BaseDirectory;
                        var sourceFile = Path.Combine(source, fileName);
                        // A file that was already moved or never existed is skipped silently, so
                        // running the callback twice on the same transactions does no harm.
                        if (File.Exists(sourceFile))
                        {
                            Console.WriteLine("MV " + sourceFile + " " + targetDirectory);
                            // File.Move throws if a file with that name already exists in the
                            // archive folder.
                            File.Move(sourceFile, Path.Combine(targetDirectory, fileName));
                        }
                    }
                }
            }
        }
    }
}
