/*
 * Declares the members an entity exposes: alias, object id, accumulated failure reason, create,
 * update, delete, and reads keyed by alias or by id.
 */
using System;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using Calranex.Unity.BulkAdministrationManager.UtilityLibrary;

namespace Calranex.Unity.BulkAdministrationManager.DataLayer
{
    public interface IBamObject
    {
        string Alias { get; set; }
        Guid ObjectId { get; set; }
        string FailureReason { get; set; }
        Guid Create();
        Guid Update();
        bool Delete();
        void Read(string alias, bool overwrite);
        void Read(Guid objectId, bool overwrite);
    }

}
