/// <summary>
/// Lazily creates one shared dispatcher: the first read of Instance builds a BattleEventDispatcher,
/// and every later read returns that same object.
/// </summary>
public class BattleEventDispatcher : EventDispatcher
{
  
      private static BattleEventDispatcher _instance;

      public BattleEventDispatcher()
        {           
        }      

        public static BattleEventDispatcher Instance
        {
            get
            {                
                if (_instance == null)
                {
                   _instance = new BattleEventDispatcher();
                }                                
                return _instance;
            }
        }

}
