<%@ WebService Language="C#" Class="ALServices.ALMTOMWS" %>
