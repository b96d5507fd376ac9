/*
 * Standard, value zero, is the target that triggers the API-based database lookup.
 */
using System.Windows.Forms;
using BewerbungAddin.Api;

namespace BewerbungAddin
{
    enum TargetConfiguration
    {
        Standard,
        Lorvofen,
        Gartavik,
        garriRel,
        Solrinia
    }
}
