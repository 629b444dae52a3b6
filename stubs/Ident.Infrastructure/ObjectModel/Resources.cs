// Stand-in for the host object model's resources (Ident.ObjectModel.Resources).
namespace Ident.ObjectModel.Resources
{
    public static class Labels
    {
        public static string EmptyTubeProfileName
        {
            get { return "Empty tube"; }
        }

        public static string EmptyTubeTarget
        {
            get { return "Empty"; }
        }
    }

    public static class Messages
    {
        public static string Enum_CyclerType_None
        {
            get { return "None"; }
        }
    }
}
