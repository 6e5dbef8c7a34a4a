/*
 * Mirrors the attendant signal light as three coloured bulbs that follow beam pattern changes. On
 * each change from the observable, it stores the new pattern name, switches every bulb off and
 * disposes its blink timer, then lights the bulbs the pattern lists. Blinking is an Rx interval
 * subscription kept on the bulb, so the reset step is what stops the previous pattern's timers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Media;
using Caliburn.Micro;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Engine.AttendantNotification;
using SelfCheckout.Engine.AttendantNotification.Patterns;

namespace SelfCheckout.DeveloperConsole.ViewModels {
  internal class DeveloperConsoleBeamPatternDescriptionViewModel : Screen {
    public ObservableCollection<BeamBulbDescriptionViewModel> BeamPatternBulbs { get; }
    public string BeamPatternName { get; private set; }

    public DeveloperConsoleBeamPatternDescriptionViewModel(
        IObservable<BeamPatternChange> beamService) {
      // There is exactly one bulb per colour, and UpdateBulbs finds each bulb by this colour, so a
      // colour missing from this list is silently not shown.
      BeamPatternBulbs = new ObservableCollection<BeamBulbDescriptionViewModel>(new List<BeamBulbDescriptionViewModel> {
          new BeamBulbDescriptionViewModel {Color = Colors.Green},
          new BeamBulbDescriptionViewModel {Color = Colors.Orange},
          new BeamBulbDescriptionViewModel {Color = Colors.Red}
      });

      beamService.Subscribe(change => {
        BeamPatternName = change.NewPattern.Name;

        UpdateBulbs(change.NewPattern.Bulbs);

        NotifyOfPropertyChange(() => BeamPatternName);
        NotifyOfPropertyChange(() => BeamPatternBulbs);
      });
    }

    private void UpdateBulbs(IEnumerable<BeamPatternDescription.BeamBulbDescription> source)
    {
      // All bulbs are reset before applying the new pattern, so a bulb the new pattern does not
      // list ends up off and not blinking.
      BeamPatternBulbs.ToList().ForEach(b => {
        b.IsOn = false;

        b.Blinker?.Dispose();
        b.Blinker = null;
      });

      source.ToList().ForEach(bulb => {
        // A BeamColor outside these three cases matches nothing and leaves every bulb off for that
        // entry.
        switch (bulb.Color) {
          case BeamColor.Green:
            var greenBulbViewModel = BeamPatternBulbs.FirstOrDefault(b => Equals(b.Color, Colors.Green));
            if (greenBulbViewModel != null) {
              UpdateBulb(greenBulbViewModel, bulb);
            }
            break;
          case BeamColor.Orange:
            var orangeBulbViewModel = BeamPatternBulbs.FirstOrDefault(b => Equals(b.Color, Colors.Orange));
            if (orangeBulbViewModel != null) {
              UpdateBulb(orangeBulbViewModel, bulb);
            }
            break;
          case BeamColor.Red:
            var redBulbViewModel = BeamPatternBulbs.FirstOrDefault(b => Equals(b.Color, Colors.Red));
            if (redBulbViewModel != null) {
              UpdateBulb(redBulbViewModel, bulb);
            }
            break;
        }
      });
    }

    private void UpdateBulb(BeamBulbDescriptionViewModel bulb, BeamPatternDescription.BeamBulbDescription sourceBulb) {
      // The bulb lights at once, before the first interval tick.
      bulb.IsOn = true;
      if (sourceBulb.IsBlinking) {
        bulb.Blinker = Observable.Interval(TimeSpan.FromMilliseconds(sourceBulb.BlinkingTimeInMilliseconds)).Subscribe(x => {
          // Interval emits 0, 1, 2 and so on, one value per period. Even ticks light the bulb and
          // odd ticks turn it off. With 500 ms, the bulb is on from 0 ms, stays on at 500 ms (tick
          // 0), goes off at 1000 ms (tick 1) and comes back on at 1500 ms (tick 2).
          bulb.IsOn = !(x % 2 == 1);
        });
      }
    }
  }
}
