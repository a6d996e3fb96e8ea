namespace RalbeFen
{
    /// <summary>
    /// The kind of entry in the student master's tree, by its GroupId: 1 marks a group (a class
    /// group), as in the other masters' trees.
    /// </summary>
    public enum StudentGenDataGroup
    {
        ClassGroup = 1
    }
}
