namespace geoHelp
{
    /// <summary>
    /// Registration data of the program. SetSnFileName only records the name of the
    /// serial-number file; nothing reads or checks that file.
    /// </summary>
    public static class Register
    {
        private static string snFileName = null;

        public static void SetSnFileName(string fileName)
        {
            snFileName = fileName;
        }
    }
}
