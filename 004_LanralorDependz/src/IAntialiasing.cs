namespace Lanralor.Dependz
    {
    }
