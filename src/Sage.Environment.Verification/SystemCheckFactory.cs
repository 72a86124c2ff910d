/*
 * Builds the list of system checks to run, one new WintertreeCheck per call. The list is returned
 * as a read-only wrapper, so callers cannot add or remove checks.
 */
using Sage.Environment.Verification.Internal;
using Sage.Environment.Verification.ObjectModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sage.Environment.Verification {

    /// <summary>
    /// Provides a system check factory.
    /// </summary>
    public sealed class SystemCheckFactory : ISystemCheckFactory {
        #region ISystemCheckFactory Members

        /// <inheritdoc />
        public ReadOnlyCollection<ISystemCheck> CreateSystemChecks() {
            var systemChecks = new List<ISystemCheck>();
            systemChecks.Add(new WintertreeCheck());
            return systemChecks.AsReadOnly();
        }

        #endregion
    }
}
