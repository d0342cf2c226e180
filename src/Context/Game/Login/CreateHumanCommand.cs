/*
 * Command run on the create-human signal with an injected template id and name; a null or empty
 * name returns early.
 */
namespace com.bribevex.Context.Game.Login
{
  public class CreateHumanCommand : LoginBaseCommand
  {
    [Inject]
    public int TemplateId { get; set; }

    [Inject]
    public string Name { get; set; }

    public override void Execute()
    {
      if (string.IsNullOrEmpty(this.Name))
        return;
    }
  }
}
