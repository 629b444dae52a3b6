/*
 * Contract for checking assay profiles against those already on a worklist; the profiles to check
 * are given both as keys and as ids, and one ValidationResults is returned per result.
 */
using System.Collections.Generic;
using Ident.ObjectModel.DataTypes;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Ident.Setup.Services
{
    public interface IAssayProfileCompatibilityService
    {
        IEnumerable<ValidationResults> CheckCompatibility(
            IEnumerable<AssayProfileKey> assayProfileKeysOnWorklist,
            IEnumerable<AssayProfileKey> assayProfileKeysToBeChecked, IList<int> assayProfileIdsToBeChecked);
    }
}
