using System.Windows;

namespace Lift_Simulator
{
    public partial class App : Application
    {
    }
}
