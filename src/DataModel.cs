/// <summary>
/// Base for data models: Init always runs OnClear first and then OnInit, so a model is reset before
/// it loads again.
/// </summary>
public abstract class DataModel
    {
        public abstract bool Ready();

        public void Init()
        {
            Clear();
            OnInit();
        }

        public void Clear()
        {
            OnClear();
        }

        protected abstract void OnInit();
        protected abstract void OnClear();
    }
