/*
 * Operation command whose Execute succeeds without opening any panel.
 */
namespace qualaRen.Commands
{
    public class ShowEditPanel : ShowOperation
    {        
        public override bool Execute(valneVex.Commands.CommandContext cc)
        {
            return true;
        }
    }
}
