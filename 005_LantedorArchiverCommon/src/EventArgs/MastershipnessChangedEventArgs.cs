/*
 * Carries a set of agent ids to event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lantedor.Archiver.Common.EventArgs
{
    public class MastershipnessChangedEventArgs : System.EventArgs
    {
        public IEnumerable<Guid> AgentIds { get; set; }

        public MastershipnessChangedEventArgs(IEnumerable<Guid> agentIds)
        {
            // ToList copies the sequence, so later changes to the caller's collection do not
            // appear here; a null argument throws ArgumentNullException.
            AgentIds = agentIds.ToList();
        }
    }
}
