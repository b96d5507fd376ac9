/*
 * Declares enums for crypt algorithms, database task kinds and task scheduling modes; members take
 * implicit values from zero in order.
 */
namespace BewerbungAddin.Api
{
    public enum CryptAlgorithm
    {
        Aes,
        TripleDes,
        Rijndael
    }

    public enum DatabaseTaskType
    {
        Workflow,
        Mail,
        TimeService,
        Connectivity,
        SofortmeldungsVersand
    }

    public enum DatabaseTaskExecutionType
    {
        Always,
        Interval,
        SpecificTime
    }
}
