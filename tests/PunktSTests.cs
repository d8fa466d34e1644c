using System;
using System.Collections.Generic;
using Xunit;

namespace Ixlavio.Common.Geometrie.Tests
{
    public class PunktSTests
    {
        [Fact]
        public void OrdneNachNeuemStartPunktUm_FremderPunkt_Wirft()
        {
            var punkte = new List<PunktS> { new PunktS(0, 0), new PunktS(1, 0), new PunktS(1, 1) };

            var ausnahme = Assert.Throws<Exception>(() => punkte.OrdneNachNeuemStartPunktUm(new PunktS(5, 5)));

            Assert.Equal(PolygonS.PunktIstNichtImPolygonEnthalten, ausnahme.Message);
        }
    }
}
