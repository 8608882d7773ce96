/*
 * Creates the current player and manages its stars, coins and app rating. Setup builds the player
 * through the factory and hands the player's lives and inventory models to their controllers, so
 * it must run before any other call here. Spending clamps balances at zero and reports only the
 * amount actually removed to analytics. Adding reports the full amount, and both spending and
 * adding require a count above zero. The app rating is stored on the player and then sent to the
 * game service.
 */
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Player
{
  public class PlayerController : Controller, IPlayerController
  {
    public IPlayer current { get { return _current; } }

    private ILivesController _livesController;
    private IInventoryController _inventoryController;
    private IAnalyticsController _analyticsController;
    private Audio.IAudioController _audioController;

    private IGameService _gameService;

    [DisposeMode(DisposeModeType.Required)]
    private IPlayerFactory _playerFactory;

    /// <summary>
    /// This controller owns the player: it is disposed together with the factory that created it
    /// when this controller is disposed.
    /// </summary>
    [DisposeMode(DisposeModeType.Required)]
    private IPlayer _current;

    protected override LogSection defaultLogSection { get { return LogSection.Player; } }

    public void Setup(
      ILivesController livesController,
      IInventoryController inventoryController,
      IAnalyticsController analyticsController,
      Audio.IAudioController audioController,
      IPlayerFactory factory,
      IGameService gameService)
    {
      this._livesController = livesController ?? throw new System.ArgumentNullException(nameof(livesController));
      this._inventoryController = inventoryController ?? throw new System.ArgumentNullException(nameof(inventoryController));
      this._analyticsController = analyticsController ?? throw new System.ArgumentNullException(nameof(analyticsController));
      this._audioController = audioController ?? throw new System.ArgumentNullException(nameof(audioController));
      this._playerFactory = factory ?? throw new System.ArgumentNullException(nameof(factory));
      this._gameService = gameService ?? throw new System.ArgumentNullException(nameof(gameService));

      this._current = _playerFactory.CreatePlayer();

      // This connects the lives controller to the new player's lives model, so it must follow
      // CreatePlayer. LivesController's AddLives and SpendLives throw until a model is set.
      _livesController.lives = _current.lives;
      _inventoryController.inventory = _current.inventory;

      SetupComplete();
    }

    public void SpendStars(int count, ItemSpendContext context)
    {
      // Zero or negative counts throw here, unlike LivesController.SpendLives, which accepts zero.
      if (count <= 0) { throw new System.ArgumentOutOfRangeException(nameof(count), count, "Should be greater than zero."); }

      var stars = _current.stars;

      int newCount = stars - count;
      // The balance is clamped at zero. With 3 stars, spending 5 leaves 0 stars and reports 3
      // spent.
      if (newCount < 0) { newCount = 0; }

      int spent = stars - newCount;
      if (spent > 0)
      {
        _analyticsController.SpentStars(spent, context);
      }

      _current.SetStars(newCount);
    }

    public void AddStars(int count, ItemAcquireContext context)
    {
      if (count <= 0) { throw new System.ArgumentOutOfRangeException(nameof(count), count, "Should be greater than zero."); }

      // Unlike spending, adding has no clamp and reports the full count.
      _analyticsController.AcquireStars(count, context);

      _current.SetStars(_current.stars + count);
    }

    public void SpendCoins(int count, ItemSpendContext context)
    {
      if (count <= 0) { throw new System.ArgumentOutOfRangeException(nameof(count), count, "Should be greater than zero."); }

      var cash = _current.cash;

      int newCount = cash - count;
      if (newCount < 0) { newCount = 0; }

      int spent = cash - newCount;
      if (spent > 0)
      {
        _analyticsController.SpentCoins(spent, context);
      }

      _current.SetCash(newCount);

      // The purchase sound plays for a Purchase context even when nothing was deducted because the
      // balance was already zero.
      if (context == ItemSpendContext.Purchase)
      {
        _audioController.PlaySoundEffect(Audio.SoundEffect.PurchaseByCoins);
      }
    }

    public void AddCoins(int count, ItemAcquireContext context)
    {
      if (count <= 0) { throw new System.ArgumentOutOfRangeException(nameof(count), count, "Should be greater than zero."); }

      _analyticsController.AcquireCoins(count, context);

      _current.SetCash(_current.cash + count);
    }

    public void AppRate(int rate)
    {
      // The local rating is set before the service call, so it stays even if saving it fails;
      // OnAppRate only logs the error.
      _current.appRate = rate;
      _gameService.AppRate(rate, OnAppRate);
    }

    protected override void DoManagedDispose()
    {
      _livesController = null;
      _inventoryController = null;
      _analyticsController = null;
      _audioController = null;
      _gameService = null;

      _playerFactory?.Dispose();
      _playerFactory = null;
      _current?.Dispose();
      _current = null;
    }

    private void OnAppRate(Zalrelor.UnityCoreLib.Core.Result.IResult result)
    {
      if (result.error != null)
      {
        ULog.Error($"Save player app rate failed: {result.error}");
      }
    }
  }
}
