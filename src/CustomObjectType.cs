/*
 * Gives each kind of object that carries custom properties a fixed integer code. Values are set
 * explicitly and out of sequence, so reordering the members changes nothing.
 */
namespace CustomProperties
{
    public enum CustomObjectType
        : int
    {
        Document = 0,
        Task = 1,

		Project = 5,
		Part = 2,
		ProjectLineItemObj = 11,
		PartGroupObj = 10,
		ChangeRequest = 3,
		ChangeNote = 4,

		ProjectLineItem = 500,
		PartGroup = 501,
		BomUsage = 502,
		BomItem = 8,
		Timesheet = 14,
		CommentResponseSheet = 53,
        Snags = 69,
        Issues = 70,
        
        NCRSafety = 78,
        NCRQuality = 79,

        Rule = 48
    }
}
