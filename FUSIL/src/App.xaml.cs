namespace FUSIL {
    
    public partial class App : System.Windows.Application {
    }
}
