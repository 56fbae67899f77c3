<%@ WebService Language="C#" Class="ALServices.ALTMSWS" %>
