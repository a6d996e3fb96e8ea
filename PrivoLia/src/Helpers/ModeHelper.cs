/*
 * Turns the numeric value in LoginUserSession._appConfigFileMode into yes/no answers. Value 2 is
 * the only one accepted by FileSystemModeValidation; 0 and 1 pass the server check; 4 and 5 pass
 * the client check; 1, 4 and 5 pass the database check; and ModeValidation accepts 0, 1, 4 and 5.
 * Any other value, including 3, makes every method return false.
 */
namespace PrivoLia.Helpers
{
    public class ModeHelper
    {
        public bool FileSystemModeValidation()
        {
            if (LoginUserSession._appConfigFileMode == 2)
            {
                return true;
            }
            return false;
        }

        public bool GetServerValidation()
        {
            if (LoginUserSession._appConfigFileMode == 1 || LoginUserSession._appConfigFileMode == 0)
            {
                return true;
            }
            return false;
        }

        public bool ModeValidation()
        {
            if (LoginUserSession._appConfigFileMode == 1 || LoginUserSession._appConfigFileMode == 0 ||
                LoginUserSession._appConfigFileMode == 4 || LoginUserSession._appConfigFileMode == 5)
            {
                return true;
            }
            return false;
        }

        public bool GetClientValidation()
        {
            if (LoginUserSession._appConfigFileMode == 4 || LoginUserSession._appConfigFileMode == 5)
            {
                return true;
            }
            return false;
        }

        public bool GetDataBaseValidation()
        {
            // Value 0 passes GetServerValidation but fails this check.
            if (LoginUserSession._appConfigFileMode == 1 ||LoginUserSession._appConfigFileMode == 4 ||
                LoginUserSession._appConfigFileMode == 5)
            {
                return true;
            }
            return false;
        }
    }
}
